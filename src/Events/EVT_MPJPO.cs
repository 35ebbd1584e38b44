namespace soldier.Events
{
    /// <summary>
    ///  Defines an MPJPO event.
    /// </summary>
    public class EVT_MPJPO : FF7EventObject
    {
        /// <summary>
        /// Instantiates a EVT_MPJPO event.
        /// </summary>
        public EVT_MPJPO()
            : base()
        {
            //Default assignations.
            OpCode = eventOpCodes.EVT_MPJPO;
            // Size 2 is the opcode plus a single switch byte.
            Size = 2;

            //Add parameters' names.
            _properties.Add("GatewaySwitch");
        }

        /// <summary>
        /// Property.
        /// </summary>
        public bool GatewaySwitch
        {
            // The flag is inverted: a stored 0 reads as true and any other byte reads as false.
            // The setter writes 0 for true and 1 for false.
            get { return Params["GatewaySwitch"] == 0x00 ? true : false;  }
            set { Params["GatewaySwitch"] = value ? 0x00 : 0x01; }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("GatewaySwitch", Data[1]);
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];

            Data[0] = (byte)OpCode;            
            // The raw stored byte is written back unchanged. A decoded value other than 0 or 1 is
            // kept as it is, not reduced to 1.
            Data[1] = (byte)Params["GatewaySwitch"];
        }

        /// <summary>
        /// Implements Property Binding.
        /// </summary>
        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
