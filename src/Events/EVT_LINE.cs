/*
 * Holds two 3D points, A and B, as six 16-bit coordinates in a 13-byte record. The constructor
 * registers the six parameter names. DecodeData fills Params from Data, and EncodeData writes them
 * back in the same little-endian order. The Xa to Zb properties read and write those Params
 * entries as ushort.
 */
namespace soldier.Events
{
    /// <summary>
    /// Defines a LINE ....
    /// </summary>
    public class EVT_LINE : FF7EventObject
    {
        /// <summary>
        /// Instantiates a EVT_LINE event.
        /// </summary>
        public EVT_LINE()
        {
            //Default assignations.
            OpCode = eventOpCodes.EVT_LINE;
            // One opcode byte plus six two-byte coordinates.
            Size = 13;

            //Add parameters' names.
            _properties.Add("XA");
            _properties.Add("YA");
            _properties.Add("ZA");
            _properties.Add("XB");
            _properties.Add("YB");
            _properties.Add("ZB");
        }

        /// <summary>
        /// Property.
        /// </summary>
        public ushort Xa
        {
            // Reads cast the stored number to ushort and writes widen it to long, so a value set
            // through these properties stays within 0 to 65535.
            get { return (ushort)Params["XA"]; }
            set { Params["XA"] = (long)value; }
        }
        /// <summary>
        /// Property.
        /// </summary>
        public ushort Ya
        {
            get { return (ushort)Params["YA"]; }
            set { Params["YA"] = (long)value; }
        }
        /// <summary>
        /// Property.
        /// </summary>
        public ushort Za
        {
            get { return (ushort)Params["ZA"]; }
            set { Params["ZA"] = (long)value; }
        }
        /// <summary>
        /// Property.
        /// </summary>
        public ushort Xb
        {
            get { return (ushort)Params["XB"]; }
            set { Params["XB"] = (long)value; }
        }
        /// <summary>
        /// Property.
        /// </summary>
        public ushort Yb
        {
            get { return (ushort)Params["YB"]; }
            set { Params["YB"] = (long)value; }
        }
        /// <summary>
        /// Property.
        /// </summary>
        public ushort Zb
        {
            get { return (ushort)Params["ZB"]; }
            set { Params["ZB"] = (long)value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            // Little-endian, low byte first: Data[1]=0x34 and Data[2]=0x12 give XA = 0x1234
            // (4660).
            Params.Add("XA", Data[1] + Data[2] * 0x100);
            Params.Add("YA", Data[3] + Data[4] * 0x100);
            Params.Add("ZA", Data[5] + Data[6] * 0x100);
            Params.Add("XB", Data[7] + Data[8] * 0x100);
            Params.Add("YB", Data[9] + Data[10] * 0x100);
            Params.Add("ZB", Data[11] + Data[12] * 0x100);
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];

            Data[0] = (byte)OpCode;

            // Mirrors DecodeData by writing the low byte and then the high byte; 4660 writes 0x34
            // and then 0x12.
            Data[1] = (byte)(Params["XA"] & 0xFF);
            Data[2] = (byte)(Params["XA"] >> 8);
            Data[3] = (byte)(Params["YA"] & 0xFF);
            Data[4] = (byte)(Params["YA"] >> 8);
            Data[5] = (byte)(Params["ZA"] & 0xFF);
            Data[6] = (byte)(Params["ZA"] >> 8);
            Data[7] = (byte)(Params["XB"] & 0xFF);
            Data[8] = (byte)(Params["XB"] >> 8);
            Data[9] = (byte)(Params["YB"] & 0xFF);
            Data[10] = (byte)(Params["YB"] >> 8);
            Data[11] = (byte)(Params["ZB"] & 0xFF);
            Data[12] = (byte)(Params["ZB"] >> 8);
        }

        /// <summary>
        /// Implements Property Binding.
        /// </summary>
        internal void checkProperties()
        {
            // Forwards to the base class check and adds nothing of its own.
            base.CheckProperties();
        }

    }
}
