/*
 * Encodes an item-setting event as 5 bytes. Byte 1 packs two variable banks into nibbles (item
 * type in the high nibble, amount in the low one), followed by a 2-byte item-type value and a
 * 1-byte amount value. Each operand is kept as a separate bank and value pair in Params, and the
 * ItemType and Amount properties join each pair into one variable reference. Text output falls
 * back to the base DefaultToString.
 */
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    public class EVT_STITM : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_STITM pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_STITM pEvent) =>
        {
            return pEvent.DefaultToString();
        };

        public EVT_STITM()
        {
            OpCode = eventOpCodes.EVT_STITM;
            Size = 0x5;

            _properties.Add("BankT");
            _properties.Add("BankA");
            _properties.Add("ValueT");
            _properties.Add("ValueA");
        }

        public StrVariables ItemType
        {
            get { return new StrVariables((eventBanks)Params["BankT"], (long)Params["ValueT"]); }
            set { Params["BankT"] = (ushort)value.bank; Params["ValueT"] = (ushort)(value.address); }
        }
        public StrVariables Amount
        {
            get { return new StrVariables((eventBanks)Params["BankA"], (long)Params["ValueA"]); }
            set { Params["BankA"] = (ushort)value.bank; Params["ValueA"] = (ushort)(value.address); }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            // Example: Data[1] = 0x12 gives item-type bank 1 and amount bank 2. Each bank is
            // therefore limited to 0–15.
            Params.Add("BankT", (long)(Data[1] >> 4));
            Params.Add("BankA", (long)(Data[1] & 0xF));
            // The item type is a word operand at offset 2, so it spans bytes 2–3, and the amount
            // byte follows at offset 4.
            Params.Add("ValueT", DecodeOper(Data, 0x2, zlen.Z_WORD));
            Params.Add("ValueA", DecodeOper(Data, 0x4, zlen.Z_BYTE));
        }

        internal override void EncodeData()
        {
            // Initialize the buffer in which to store event data
            Data = new byte[Size];

            // The record is built as a list and then replaces the preallocated buffer. Its final
            // length therefore depends on how many bytes EncodeOper returns, not on Size.
            var newData = new List<byte>();
            newData.Add((byte)OpCode);
            // Bank values above 15 would overflow into the other nibble or past the byte, because
            // they are simply shifted and added.
            newData.Add((byte)(((byte)ItemType.bank << 4) + (byte)Amount.bank));
            newData.AddRange(EncodeOper((long)ItemType.address, zlen.Z_WORD));
            newData.AddRange(EncodeOper((long)Amount.address, zlen.Z_BYTE));
            Data = newData.ToArray();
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
