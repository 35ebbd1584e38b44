/*
 * Event instruction with opcode EVT_HPd, 5 bytes long, holding an amount (a bank plus a two-byte
 * operand) and a party member ID. DecodeData fills Params from the bytes. Amount and Member read
 * and write Params, and EncodeData rebuilds the bytes from them.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_HPd : FF7EventObject
    {
        public EVT_HPd()
        {
            OpCode = eventOpCodes.EVT_HPd;
            Size = 5;
            _properties.Add("Bank");
            _properties.Add("Value");
            _properties.Add("PartyMember");
        }

        public StrVariables Amount
        {
            get { return new StrVariables((eventBanks)(int)Params["Bank"], (long)Params["Value"]); }
            set
            {
                Params["Bank"] = (long)(ushort)value.bank;
                Params["Value"] = (long)(ushort)value.address;
            }
        }

        public eventPartyMembersID Member
        {
            get { return (eventPartyMembersID)(int)Params["PartyMember"]; }
            // Stored through a byte cast, so IDs above 255 lose their high bits.
            set { Params["PartyMember"] = (long)(byte)value; }
        }
        
        /// <summary>
        /// Layout: byte 0 opcode, byte 1 amount bank, byte 2 party member, bytes 3-4 the amount
        /// operand, so the bank and its value are not adjacent.
        /// </summary>
        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("Bank", (long)Data[1]);
            Params.Add("PartyMember", (long)Data[2]);
            Params.Add("Value", DecodeOper(Data, 3, zlen.Z_WORD, false));
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> list = new List<byte>();
            list.Add((byte)OpCode);
            list.Add((byte)Amount.bank);
            list.Add((byte)Member);
            list.AddRange(EncodeOper(Amount.address, zlen.Z_WORD, false));
            Data = list.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
