/*
 * Uses the same six-byte layout as EVT_GOLDd under its own opcode. A bank byte of 0 means a
 * literal four-byte amount. Any other bank means a one-byte variable address followed by three
 * zero bytes, so both cases fill the declared size.
 */
using System.Collections.Generic;

namespace soldier.Events
{
	public class EVT_GOLDu : FF7EventObject
	{
		public EVT_GOLDu()
		{
			this.OpCode = eventOpCodes.EVT_GOLDu;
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
				// A one-byte address plus three padding bytes gives 1 + 1 + 1 + 3 = 6 bytes,
				// matching Size.
				LByte.AddRange(EncodeOper(Amount.address, zlen.Z_BYTE, false));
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
