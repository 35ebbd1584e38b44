/*
 * Defines a four-byte event that copies the low byte of a source variable into a destination
 * variable, with both bank numbers packed into one byte. DecodeData turns Data into the four
 * Params entries, the Source and Destination properties read and write those entries, and
 * EncodeData rebuilds Data from them.
 */
using System;
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_LBYTE : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_LBYTE pEvent);

        public EVT_LBYTE()
            : base()
        {

            this.OpCode = eventOpCodes.EVT_LBYTE;
            this.Size = 4;
            // These four names match the keys DecodeData adds to Params.
            _properties.Add("SrcBank");
            _properties.Add("DstBank");
            _properties.Add("SrcValue");
            _properties.Add("DstValue");
        }

        public new StrVariables Source
        {
            // The bank is stored as a number, so it is turned into text and parsed back before the
            // cast to eventBanks.
            get { return new StrVariables((eventBanks)Int32.Parse(Params["SrcBank"].ToString()), Params["SrcValue"]); }
            set { Params["SrcBank"] = (UInt16)value.bank; Params["SrcValue"] = (UInt16)value.address; }

        }

        public new StrVariables Destination
        {
            get { return new StrVariables((eventBanks)Int32.Parse(Params["DstBank"].ToString()), Params["DstValue"]); }
            set { Params["DstBank"] = (UInt16)value.bank; Params["DstValue"] = (UInt16)value.address; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            // Byte 1 holds two nibbles, so 0x21 gives source bank 1 and destination bank 2.
            Params.Add("SrcBank", (uint)(Data[1] & 0xf));
            Params.Add("DstBank", (uint)(Data[1] >> 4));
            // Byte 3 holds the source operand and byte 2 the destination, the reverse of the
            // property order.
            Params.Add("SrcValue", DecodeOper(Data, 3, zlen.Z_BYTE, false));
            Params.Add("DstValue", DecodeOper(Data, 2, zlen.Z_BYTE, false));

        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> buffer = new List<byte>();
            buffer.Add((byte)OpCode);
            // The destination bank fills the high nibble first, and the source bank is added into
            // the low nibble below, so each bank must be 0 to 15; a larger source bank carries
            // into the destination nibble.
            buffer.Add((byte)(((UInt16)Destination.bank) << 4));
            buffer.AddRange(EncodeOper(Destination.address, zlen.Z_BYTE, false));
            buffer[1] += (byte)Source.bank;
            buffer.AddRange(EncodeOper(Source.address, zlen.Z_BYTE, false));
            Data = buffer.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }

        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                // Source and Destination are formatted directly, not through DecodeVariable, so
                // the text comes from StrVariables itself.
                return String.Format("{0} = {1} & 255", pEvent.Destination, pEvent.Source);
            }; 

    }
}
