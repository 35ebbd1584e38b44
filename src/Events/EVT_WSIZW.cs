/*
 * Describes moving and resizing a message window as a 10-byte record. After the opcode and the
 * window ID byte come four 16-bit little-endian fields: X, Y, Width and Height. DecodeData joins
 * each byte pair into one value in Params, and EncodeData splits them back into low and high
 * bytes. ToString prints the window ID first, even though it is argument index 4.
 */
using System;

namespace soldier.Events
{
    public class EVT_WSIZW : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_WSIZW pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_WSIZW pEvent) =>
        {
            return String.Format("ResizeWindow( W{4}, X={0}, Y={1}, W={2}, H={3} )",
                pEvent.X,
                pEvent.Y,
                pEvent.Width,
                pEvent.Height,
                pEvent.IdWindow);
        };

        public EVT_WSIZW()
        {
            OpCode = eventOpCodes.EVT_WSIZW;
            Size = 10;

            _properties.Add("IdWindow");
            _properties.Add("X");
            _properties.Add("Y");
            _properties.Add("Width");
            _properties.Add("Height");
        }

        public byte IdWindow
        {
            get { return (byte)Params["IdWindow"]; }
            set { Params["IdWindow"] = value; }
        }
        public ushort X
        {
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
            Params.Clear();
            Params.Add("IdWindow", (long)Data[1]);
            // The low byte comes first. Example: Data[2] = 0x40 and Data[3] = 0x01 give X = 0x40 +
            // 0x100 = 320. Every field is therefore 0–65535.
            Params.Add("X", (long)(Data[2] + Data[3] * 0x100));
            Params.Add("Y", (long)(Data[4] + Data[5] * 0x100));
            Params.Add("Width", (long)(Data[6] + Data[7] * 0x100));
            Params.Add("Height", (long)(Data[8] + Data[9] * 0x100));
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            Data[1] = (byte)Params["IdWindow"];
            // Masking keeps the low byte, and the shift below yields the high byte; values above
            // 65535 would lose their upper bits in the byte cast.
            Data[2] = (byte)((long)Params["X"] & 0xFF);
            Data[3] = (byte)((long)Params["X"] >> 8);
            Data[4] = (byte)((long)Params["Y"] & 0xFF);
            Data[5] = (byte)((long)Params["Y"] >> 8);
            Data[6] = (byte)((long)Params["Width"] & 0xFF);
            Data[7] = (byte)((long)Params["Width"] >> 8);
            Data[8] = (byte)((long)Params["Height"] & 0xFF);
            Data[9] = (byte)((long)Params["Height"] >> 8);
        }

        internal void checkProperties()
        {
            CheckProperties();
        }


        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
