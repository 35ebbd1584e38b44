/*
 * Packs two variable references into five bytes: the opcode, one byte holding the ItemType bank in
 * its high nibble and the Destination bank in its low nibble, a two-byte ItemType operand and a
 * one-byte Destination operand. DecodeData splits Data into four Params entries, and EncodeData
 * rebuilds the same layout from the two accessors.
 */
using System.Collections.Generic;

namespace soldier.Events
{
	public class EVT_CKITM : FF7EventObject
	{
		public EVT_CKITM()
		{
			this.OpCode = eventOpCodes.EVT_CKITM;
			this.Size = 5;
			this._properties.Add("BankT");
			this._properties.Add("BankA");
			this._properties.Add("ValueT");
			this._properties.Add("ValueA");
		}

		#region Accessors
		public StrVariables ItemType
		{
			get { return new StrVariables((eventBanks)(int)Params["BankT"], (long)Params["ValueT"]); }
			set { Params["BankT"] = (long)(ushort)(int)value.bank;
				Params["ValueT"] = (long)(ushort)(int)value.address; }
		}

		public StrVariables Destination
		{
			get { return new StrVariables((eventBanks)(int)Params["BankA"], (long)Params["ValueA"]); }
			set { Params["BankA"] = (long)(ushort)(int)value.bank;
				Params["ValueA"] = (long)(ushort)(int)value.address; }
		}
		#endregion


		#region Conversion entry / event
		internal override void DecodeData()
		{
			Params.Clear();
			Params.Add("BankT", Data[1] >> 4);
			Params.Add("BankA", Data[1] & 0xF);
			Params.Add("ValueT", DecodeOper(Data, 2, zlen.Z_WORD, false));
			Params.Add("ValueA", DecodeOper(Data, 4, zlen.Z_BYTE, false));
		}

		internal override void EncodeData()
		{
			Data = new byte[Size];
			List<byte> LByte = new List<byte>();
			
			LByte.Add((byte)OpCode);
			// For example, ItemType bank 1 and Destination bank 2 give (1 << 4) + 2 = 0x12; each
			// bank must fit in four bits for the two nibbles to stay apart.
			LByte.Add((byte)(((byte)ItemType.bank << 4) + (int)Destination.bank));
			LByte.AddRange(EncodeOper(ItemType.address, zlen.Z_WORD, false));
			LByte.AddRange(EncodeOper(Destination.address, zlen.Z_BYTE, false));

			Data = LByte.ToArray();
		}

		internal void checkProperties()
		{
			base.CheckProperties();
		}
		#endregion
	}
}
