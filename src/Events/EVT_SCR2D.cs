/*
 * Encodes a 6-byte scroll event with X and Y targets, each a bank plus a 16-bit value. Both banks
 * share byte 1 as two nibbles, followed by the X and Y operands. ToString prints them through
 * DecodeVariable as ScrollTo( X, Y, Mode=Instant ).
 */
using System;
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_SCR2D : FF7EventObject
    {
        public EVT_SCR2D()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_SCR2D;
            this.Size = 6;

            this._properties.Add("BankX");
            this._properties.Add("BankY");
            this._properties.Add("ValueX");
            this._properties.Add("ValueY");
        }

        public StrVariables X
        {
            get { return new StrVariables((eventBanks)this.Params["BankX"], this.Params["ValueX"]); }
            set { this.Params["BankX"] = (UInt16)value.bank; this.Params["ValueX"] = (UInt16)value.address; }
        }
        public StrVariables Y
        {
            get { return new StrVariables((eventBanks)this.Params["BankY"], this.Params["ValueY"]); }
            set { this.Params["BankY"] = (UInt16)value.bank; this.Params["ValueY"] = (UInt16)value.address; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // X's bank is the high nibble and Y's the low, so byte 0x21 gives BankX 2 and BankY 1.
            this.Params.Add("BankX", this.Data[1] >> 4);
            this.Params.Add("BankY", this.Data[1] & 0xF);
            // The operands start at bytes 2 and 4, each a word, decoded with the true flag that
            // EncodeData also uses.
            this.Params.Add("ValueX", this.DecodeOper(this.Data, 2, zlen.Z_WORD, true));
            this.Params.Add("ValueY", this.DecodeOper(this.Data, 4, zlen.Z_WORD, true));
        }
        internal override void EncodeData()
        {
            // Overwritten by the list's array, so the length comes from EncodeOper's output.
            this.Data = new byte[this.Size];
            
            List<Byte> EncData = new List<byte>();
            EncData.Add((byte)this.OpCode);
            // Rebuilds the nibble byte with X shifted into the high half; banks round-trip only
            // within 0 to 15.
            EncData.Add((byte)(((byte)this.X.bank << 4) + (byte)this.Y.bank));
            EncData.AddRange(this.EncodeOper(this.X.address, zlen.Z_WORD, true));
            EncData.AddRange(this.EncodeOper(this.Y.address, zlen.Z_WORD, true));
            this.Data = EncData.ToArray();
        }

		internal void checkProperties()
		{
			base.CheckProperties();
		}

        public delegate String DataToStringFunc( EVT_SCR2D pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_SCR2D pEvent)
        {

            return String.Format("ScrollTo( X={0}, Y={1}, Mode=Instant )", pEvent.DecodeVariable(pEvent.X), pEvent.DecodeVariable(pEvent.Y));
        };

        public override String ToString()
        {
            return EVT_SCR2D.DataToStringPrototype(this);
        }
    }
}
