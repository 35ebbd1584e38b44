/*
 * Holds a 5-byte event with a bank byte, a party member byte and a 16-bit operand, decoded into
 * Params and written back in the same order. Its layout is identical to EVT_MPd's, and only the
 * opcode differs.
 */
using System;
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_MPu : FF7EventObject
    {
        public EVT_MPu()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_MPu;
            this.Size = 5;

            this._properties.Add("Bank");
            this._properties.Add("Value");
            this._properties.Add("PartyMember");
        }

        public StrVariables Amount
        {
            // Each read returns a new StrVariables built from Params, so edits to that copy are
            // lost unless written back through the setter.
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
            // The final false is passed to both DecodeOper and EncodeOper, which keeps reading and
            // writing of the operand consistent.
            this.Params.Add("Value", this.DecodeOper(this.Data, 3, zlen.Z_WORD, false));
        }
        internal override void EncodeData()
        {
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
