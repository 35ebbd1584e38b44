/*
 * Base for events with one destination variable: a bank in the low nibble of byte 1 and a one-byte
 * operand at byte 2. Subclasses such as EVT_DEC2 set OpCode and Size. This class handles Params,
 * Destination and the byte layout.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_OPE2B : FF7EventObject
    {
        public EVT_OPE2B()
        {
            _properties.Add("DstBank");
            _properties.Add("DstValue");
        }

        public StrVariables Destination
        {
            get { return new StrVariables((eventBanks)(int)Params["DstBank"], (long)Params["DstValue"]); }
            set
            {
                Params["DstBank"] = (long)(ushort)value.bank;
                Params["DstValue"] = (long)(ushort)value.address;
            }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            // Only the low nibble is kept, so a byte of 0x23 decodes to bank 3. EncodeData writes
            // the bank back as a whole byte.
            Params.Add("DstBank", (long)(Data[1] & 0x0f));
            Params.Add("DstValue", DecodeOper(Data, 2, zlen.Z_BYTE, false));
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> list = new List<byte>();
            list.Add((byte)OpCode);
            list.Add((byte)Destination.bank);
            list.AddRange(EncodeOper(Destination.address, zlen.Z_BYTE, false));
            Data = list.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }

    }
}
