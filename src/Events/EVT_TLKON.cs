/*
 * Models a two-byte event whose second byte is a switch. The switch is exposed as
 * EnableInteractivity and printed as the AllowedToTalk argument.
 */
namespace soldier.Events
{
    public class EVT_TLKON : FF7EventObject
    {
        public EVT_TLKON()
        {
            this.OpCode = eventOpCodes.EVT_TLKON;
            this.Size = 2;

            _properties.Add("Switch");
        }

        public bool EnableInteractivity
        {
            // This flag is inverted: a stored 0 reads as true and any other byte as false. The
            // setter writes only 0 or 1, so true stores 0 and prints AllowedToTalk( True ).
            get { return (this.Params["Switch"] == 0); }
            set { this.Params["Switch"] = (value ? 0 : 1); }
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
            // Writes the switch unchanged after the one-byte opcode, so any nonzero value read by
            // DecodeData survives re-encoding.
            this.Data[1] = (byte)this.Params["Switch"];
        }


        #region ToString Methods

        //LITERAL	AllowedToTalk( True )
        public delegate string DataToStringFunc(EVT_TLKON pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_TLKON pEvent)
        {
            return (string.Format("AllowedToTalk( {0} )", pEvent.EnableInteractivity));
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
