/*
 * Encodes a six-byte amount event whose layout depends on the bank byte. With bank 0 the amount is
 * a literal four-byte operand; otherwise it is a one-byte variable address followed by zero
 * padding. DecodeData tests the raw byte for 0, and EncodeData tests the bank against
 * eventBanks.NONE.
 */
using System.Collections.Generic;

namespace soldier.Events
{
	public class EVT_GOLDd : FF7EventObject
	{
		public EVT_GOLDd()
		{
			this.OpCode = eventOpCodes.EVT_GOLDd;
			this.Size = 6;
			this._properties.Add("Bank");
			this._properties.Add("Value");
		}


		#region Accessors
		public StrVariables Amount
		{
			get { return new StrVariables((eventBanks)(int)Params["Bank"], (long)Params["Value"]); }
			set { Params["Bank"] = (long)(ushort)(int)value.bank;
				Params["Value"] = (long)(ushort)(int)value.address; }
		}
		#endregion


		#region Conversion entry / event
		internal override void DecodeData()
		{
			Params.Clear();
			Params.Add("Bank", (long)Data[1]);
	
			if(Data[1] == 0)
				Params.Add("Value", DecodeOper(Data, 2, zlen.Z_DWRD, false));
			else
				Params.Add("Value", DecodeOper(Data, 2, zlen.Z_BYTE, false));
		}

		internal override void EncodeData()
		{
			Data = new byte[Size];
			List<byte> LByte = new List<byte>();
			
			LByte.Add((byte)OpCode);
			LByte.Add((byte)Amount.bank);
			if(Amount.bank == eventBanks.NONE)
				LByte.AddRange(EncodeOper(Amount.address, zlen.Z_DWRD, false));
			else
			{
				LByte.AddRange(EncodeOper(Amount.address, zlen.Z_BYTE, false));
				// These three zero bytes keep Data at six bytes when only a one-byte address is
				// written, so it matches the four-byte literal case.
				LByte.Add(0x00);
				LByte.Add(0x00);
				LByte.Add(0x00);
			}

			Data = LByte.ToArray();
		}

		internal void checkProperties()
		{
			base.CheckProperties();
		}
		#endregion
	}
}
