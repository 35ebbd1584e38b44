/*
 * Models a three-byte event with a two-byte opcode and one switch byte. ArrowSwitch is true when
 * the switch is zero.
 */
namespace soldier.Events
{
    public class EVT_SPECIAL_ARROW : FF7EventObject
    {
        public EVT_SPECIAL_ARROW()
        {
            this.OpCode = eventOpCodes.EVT_SPECIAL_ARROW;
            this.Size = 3;

            _properties.Add("Switch");
        }

        public bool ArrowSwitch
        {
            // This flag is inverted: 0 reads as true and any other byte as false. The setter
            // stores only 0 or 1.
            get { return (this.Params["Switch"] == 0); }
            set { this.Params["Switch"] = (value ? 0 : 1); }
        }


        internal override void DecodeData()
        {
            this.Params.Clear();

            // Reads the switch from offset 2 because the opcode fills bytes 0 and 1.
            this.Params.Add("Switch", this.Data[2]);
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            // Writes the opcode across the first two bytes, high byte first.
            this.Data[0] = (byte)(((ushort)this.OpCode) >> 8);
            this.Data[1] = (byte)(((ushort)this.OpCode) & 0xFF);
            this.Data[2] = (byte)(this.Params["Switch"]);
        }


        #region ToString Methods

        //LITERAL	ArrowSwitch( True )
        public delegate string DataToStringFunc(EVT_SPECIAL_ARROW pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_SPECIAL_ARROW pEvent)
        {
            return (string.Format("ArrowSwitch( {0} )", pEvent.ArrowSwitch));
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
