/*
 * Models a two-byte event whose second byte is a switch. DisableMenus maps the switch to a
 * boolean, and the text form prints the opposite value as the ActivateMenu argument.
 */
namespace soldier.Events
{
    public class EVT_MENU2 : FF7EventObject
    {
        public EVT_MENU2()
        {
            this.OpCode = eventOpCodes.EVT_MENU2;
            this.Size = 2;

            _properties.Add("Switch");
        }

        public bool DisableMenus
        {
            // Only a stored 1 counts as disabled; 0 or any other byte reads as false. For example,
            // a raw 2 prints ActivateMenu( True ).
            get { return (this.Params["Switch"] == 1); }
            set { this.Params["Switch"] = (value ? 1 : 0); }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add("Switch", this.Data[1]);
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            this.Data[0] = (byte)this.OpCode;
            this.Data[1] = (byte)this.Params["Switch"];
        }


        #region ToString Methods

        //LITERAL	ActivateMenu( True )
        public delegate string DataToStringFunc(EVT_MENU2 pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_MENU2 pEvent)
        {
            // Negates DisableMenus so the printed value says whether menus are active.
            return (string.Format("ActivateMenu( {0} )", !pEvent.DisableMenus));
        };
        #endregion

        #region Functions needed by the Script Engine
        internal void checkProperties()
        {
            this.CheckProperties();
        }
        #endregion

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
