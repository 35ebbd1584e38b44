/*
 * Encodes a three-byte event that names the variable receiving a random value: the opcode, a bank
 * byte and a one-byte address. DecodeData keeps only the low nibble of the bank byte, while
 * EncodeData writes the bank as a whole byte, so only banks from 0 to 15 survive a round trip
 * unchanged.
 */
using System.Collections.Generic;

namespace soldier.Events
{
	public class EVT_RANDOM : FF7EventObject
	{
		public EVT_RANDOM()
		{
			this.OpCode = eventOpCodes.EVT_RANDOM;
			this.Size = 3;
			this._properties.Add("DstBank");
			this._properties.Add("DstValue");
		}

		#region Accessors
		public StrVariables Random
		{
			get { return new StrVariables((eventBanks)(int)Params["DstBank"], (long)Params["DstValue"]); }
			set { Params["DstBank"] = (long)(ushort)(int)value.bank;
				Params["DstValue"] = (long)(ushort)(int)value.address; }
		}
		#endregion
		
		
		#region Conversion entry / event
		internal override void DecodeData()
		{
			Params.Clear();
			// The high nibble is dropped: a bank byte of 0x25 decodes as bank 5.
			Params.Add("DstBank", Data[1] & 0xF);
			Params.Add("DstValue", DecodeOper(Data, 2, zlen.Z_BYTE, false));
		}

		internal override void EncodeData()
		{
			Data = new byte[Size];
			List<byte> LByte = new List<byte>();
			
			LByte.Add((byte)OpCode);
			LByte.Add((byte)Random.bank);
			LByte.AddRange(EncodeOper(Random.address, zlen.Z_BYTE, false));

			Data = LByte.ToArray();
		}

		internal void checkProperties()
		{
			base.CheckProperties();
		}
		#endregion


		#region Display
		public override string ToString()
		{
			return DataToStringPrototype(this);
		}

		public static DataToStringFunc DataToStringPrototype = pEvent => string.Format("{0} = Random()", pEvent.DecodeVariable(pEvent.Random));

		public delegate string DataToStringFunc(EVT_RANDOM pEvent);
		#endregion
	}
}
