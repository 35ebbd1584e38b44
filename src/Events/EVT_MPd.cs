/*
 * Packs a 5-byte event that names a party member and an amount given as a bank plus a 16-bit
 * value. The bytes are opcode, bank and member, then the operand, which is read and written
 * through DecodeOper and EncodeOper with the same false flag.
 */
using System;
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_MPd : FF7EventObject
    {
        public EVT_MPd()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_MPd;
            this.Size = 5;

            this._properties.Add("Bank");
            this._properties.Add("Value");
            this._properties.Add("PartyMember");
        }

        public StrVariables Amount
        {
            // Builds a fresh StrVariables on each read, so changing the returned object does not
            // update Params; assign Amount instead.
            get { return new StrVariables((eventBanks)this.Params["Bank"], this.Params["Value"]); }
            set { this.Params["Bank"] = (UInt16)value.bank; this.Params["Value"] = (UInt16)value.address; }
        }
        public eventPartyMembersID Member
        {
            get { return (eventPartyMembersID)this.Params["PartyMember"]; }
            set { this.Params["PartyMember"] = (byte)value; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add("Bank", this.Data[1]);
            this.Params.Add("PartyMember", this.Data[2]);
            this.Params.Add("Value", this.DecodeOper(this.Data, 3, zlen.Z_WORD, false));
        }
        internal override void EncodeData()
        {
            // This buffer is replaced by the list's array below, so the final length follows what
            // EncodeOper returns rather than Size.
            this.Data = new byte[this.Size];
            
            List<Byte> EncData = new List<byte>();
            EncData.Add((byte)this.OpCode);
            EncData.Add((byte)this.Amount.bank);
            EncData.Add((byte)this.Member);
            EncData.AddRange(this.EncodeOper(this.Amount.address, zlen.Z_WORD, false));
            this.Data = EncData.ToArray();
        }

		internal void checkProperties()
		{
			base.CheckProperties();
		}
    }
}
