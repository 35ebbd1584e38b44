/*
 * Base for events with one destination variable whose operand is a word: a bank in the low nibble
 * of byte 1 and a two-byte operand from byte 2. Subclasses supply OpCode and Size.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_OPE2W : FF7EventObject
    {
        public EVT_OPE2W()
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
                // The address is narrowed through short, not ushort as the bank is, so it lands in
                // -32768..32767 and 65535 becomes -1.
                Params["DstValue"] = (long)(short)value.address;
            }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("DstBank", (long)(Data[1] & 0x0f));
            // The operand is read with the flag set to true, where EVT_OPE2B passes false.
            Params.Add("DstValue", DecodeOper(Data, 2, zlen.Z_WORD, true));
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> list = new List<byte>();
            list.Add((byte)OpCode);
            list.Add((byte)Destination.bank);
            list.AddRange(EncodeOper(Destination.address, zlen.Z_WORD, true));
            Data = list.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
