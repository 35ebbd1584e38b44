/*
 * Represents closing a message window as a 2-byte record: the opcode and a window ID. The ID
 * round-trips through Params under "IdWindow" between DecodeData, the property and EncodeData.
 * ToString formats it through a static delegate that can be swapped out.
 */
using System;

namespace soldier.Events
{
    public class EVT_WCLS : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_WCLS pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_WCLS pEvent) =>
        {
            return String.Format("CloseWindow( W{0} )", pEvent.IdWindow);
        };

        public EVT_WCLS()
        {
            OpCode = eventOpCodes.EVT_WCLS;
            Size = 2;
            _properties.Add("IdWindow");
        }

        public byte IdWindow
        {
            get { return (byte)Params["IdWindow"]; }
            // Stores the value as a long, the same type that DecodeData puts in Params.
            set { Params["IdWindow"] = (long)value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("IdWindow", (long)Data[1]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            // Only the low 8 bits are written, since window IDs occupy a single byte.
            Data[1] = (byte)Params["IdWindow"];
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
