/*
 * Models a ten-byte event that creates a window, holding its id and four 16-bit numbers for
 * position and size in Params. DecodeData and EncodeData convert these to and from fixed byte
 * positions. ToString prints the id and the four numbers through a replaceable static delegate.
 */
namespace soldier.Events
{
    public class EVT_WINDOW : FF7EventObject
    {
        public delegate string DataToStringFunc( EVT_WINDOW pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate( EVT_WINDOW pEvent )
        {
            // Placeholder {4} is the window id; it is printed ahead of the four numbers even
            // though it is passed last.
            return string.Format( "W{4} = CreateWindow( X={0}, Y={1}, W={2}, H={3} )", pEvent.X, pEvent.Y, pEvent.Width, pEvent.Height, pEvent.IdWindow );
        };

        public EVT_WINDOW() : base()
        {
            OpCode = eventOpCodes.EVT_WINDOW;
            this.Size = 10;

            this._properties.Add( "IdWindow" );
            this._properties.Add( "X" );
            this._properties.Add( "Y" );
            this._properties.Add( "Width" );
            this._properties.Add( "Height" );
        }

        public byte IdWindow
        {
            get { return (byte)Params["IdWindow"]; }
            set { Params["IdWindow"] = value; }
        }

        public ushort X
        {
            // The getters cast the Params value to the property's type, so only values stored
            // within that range read back unchanged.
            get { return (ushort)Params["X"]; }
            set { Params["X"] = value; }
        }

        public ushort Y
        {
            get { return (ushort)Params["Y"]; }
            set { Params["Y"] = value; }
        }

        public ushort Width
        {
            get { return (ushort)Params["Width"]; }
            set { Params["Width"] = value; }
        }

        public ushort Height
        {
            get { return (ushort)Params["Height"]; }
            set { Params["Height"] = value; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add( "IdWindow", Data[1] );
            // Each 16-bit field is little-endian, low byte first: bytes 0x23 and 0x01 give 0x23 +
            // 0x01 * 256 = 291.
            this.Params.Add( "X", (Data[2] + (Data[3] * 256)) );
            this.Params.Add( "Y", (Data[4] + (Data[5] * 256)) );
            this.Params.Add( "Width", (Data[6] + (Data[7] * 256)) );
            this.Params.Add( "Height", (Data[8] + (Data[9] * 256)) );
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)OpCode;
            this.Data[1] = (byte)Params["IdWindow"];
            // Each field is split back into a low byte and a high byte, so X = 291 writes 0x23 and
            // then 0x01. After the cast, the high byte keeps only bits 8 to 15.
            this.Data[2] = (byte)(Params["X"] & 0xFF);
            this.Data[3] = (byte)(Params["X"] >> 8);
            this.Data[4] = (byte)(Params["Y"] & 0xFF);
            this.Data[5] = (byte)(Params["Y"] >> 8);
            this.Data[6] = (byte)(Params["Width"] & 0xFF);
            this.Data[7] = (byte)(Params["Width"] >> 8);
            this.Data[8] = (byte)(Params["Height"] & 0xFF);
            this.Data[9] = (byte)(Params["Height"] >> 8);
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }

        public override string ToString()
        {
            return EVT_WINDOW.DataToStringPrototype( this );
        }
    }
}
