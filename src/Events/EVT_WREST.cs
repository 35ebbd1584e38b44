/*
 * Represents resetting a message window as a 2-byte record: the opcode and a window ID. The ID is
 * kept in Params under "IdWindow", filled by DecodeData or the setter and written back by
 * EncodeData. ToString delegates to a static formatter that callers may replace.
 */
using System;

namespace soldier.Events
{
    public class EVT_WREST : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_WREST pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_WREST pEvent) =>
        {
            return String.Format("ResetWindow( W{0} )", pEvent.IdWindow);
        };

        public EVT_WREST()
        {
            OpCode = eventOpCodes.EVT_WREST;
            Size = 2;
            _properties.Add("IdWindow");
        }

        public byte IdWindow
        {
            get { return (byte)Params["IdWindow"]; }
            // Stores the raw byte, while DecodeData stores a long, so the boxed type in Params
            // depends on which path set it last.
            set { Params["IdWindow"] = value; }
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
            // Byte 1 is the only payload byte, which keeps the record at its declared size of 2.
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
