/*
 * Handles a seven-byte event that carries four variable references: ItemType and three AP values.
 * Byte 1 packs the ItemType and AP1 banks as its high and low nibbles, and byte 2 packs the AP2
 * and AP3 banks the same way. Bytes 3 to 6 then hold one operand byte each, in that order.
 * DecodeData fills Params from Data and EncodeData rebuilds the bytes through the accessors, so
 * both methods must keep the same order. A Destination pair is also kept in Params with the
 * others.
 */
using System.Collections.Generic;

namespace soldier.Events
{
	public class EVT_CMTRA : FF7EventObject
	{
		public EVT_CMTRA()
		{
			this.OpCode = eventOpCodes.EVT_CMTRA;
			this.Size = 7;
			this._properties.Add("BankT");
			this._properties.Add("BankA1");
			this._properties.Add("BankA2");
			this._properties.Add("BankA3");
			this._properties.Add("BankD");
			this._properties.Add("ValueT");
			this._properties.Add("ValueA1");
			this._properties.Add("ValueA2");
			this._properties.Add("ValueA3");
			this._properties.Add("ValueD");
		}

		#region Accessors
		public StrVariables ItemType
		{
			get { return new StrVariables((eventBanks)(int)Params["BankT"], (long)Params["ValueT"]); }
			set { Params["BankT"] = (long)(ushort)(int)value.bank;
				Params["ValueT"] = (long)(ushort)(int)value.address; }
		}

		public StrVariables AP1
		{
			get { return new StrVariables((eventBanks)(int)Params["BankA1"], (long)Params["ValueA1"]); }
			set { Params["BankA1"] = (long)(ushort)(int)value.bank;
				Params["ValueA1"] = (long)(ushort)(int)value.address; }
		}

		public StrVariables AP2
		{
			get { return new StrVariables((eventBanks)(int)Params["BankA2"], (long)Params["ValueA2"]); }
			set { Params["BankA2"] = (long)(ushort)(int)value.bank;
				Params["ValueA2"] = (long)(ushort)(int)value.address; }
		}

		public StrVariables AP3
		{
			get { return new StrVariables((eventBanks)(int)Params["BankA3"], (long)Params["ValueA3"]); }
			set { Params["BankA3"] = (long)(ushort)(int)value.bank;
				Params["ValueA3"] = (long)(ushort)(int)value.address; }
		}
		
		public StrVariables Destination
		{
			get { return new StrVariables((eventBanks)(int)Params["BankD"], (long)Params["ValueD"]); }
			set { Params["BankD"] = (long)(ushort)(int)value.bank;
				Params["ValueD"] = (long)(ushort)(int)value.address; }
		}
		#endregion


		#region Conversion entry / event
		internal override void DecodeData()
		{
			Params.Clear();
			// High nibble first: 0x31 in Data[1] gives BankT 3 and BankA1 1.
			Params.Add("BankT", Data[1] >> 4);
			Params.Add("BankA1", Data[1] & 0xF);
			Params.Add("BankA2", Data[2] >> 4);
			Params.Add("BankA3", Data[2] & 0xF);
			// The seven bytes hold no destination: it reads as bank 0, value 0, and EncodeData
			// writes none.
			Params.Add("BankD", 0L);
			Params.Add("ValueT", DecodeOper(Data, 3, zlen.Z_BYTE, false));
			Params.Add("ValueA1", DecodeOper(Data, 4, zlen.Z_BYTE, false));
			Params.Add("ValueA2", DecodeOper(Data, 5, zlen.Z_BYTE, false));
			Params.Add("ValueA3", DecodeOper(Data, 6, zlen.Z_BYTE, false));
			Params.Add("ValueD", 0L);
		}

		internal override void EncodeData()
		{
			Data = new byte[Size];
			List<byte> LByte = new List<byte>();
			
			LByte.Add((byte)OpCode);
			// This is the inverse of the nibble split in DecodeData, so each bank must stay within
			// 0 to 15.
			LByte.Add((byte)(((byte)ItemType.bank << 4) + (int)AP1.bank));
			LByte.Add((byte)(((byte)AP2.bank << 4) + (int)AP3.bank));
			// The operands must stay in the order ItemType, AP1, AP2, AP3 to match offsets 3 to 6
			// in DecodeData.
			LByte.AddRange(EncodeOper(ItemType.address, zlen.Z_BYTE, false));
			LByte.AddRange(EncodeOper(AP1.address, zlen.Z_BYTE, false));
			LByte.AddRange(EncodeOper(AP2.address, zlen.Z_BYTE, false));
			LByte.AddRange(EncodeOper(AP3.address, zlen.Z_BYTE, false));

			Data = LByte.ToArray();
		}

		internal void checkProperties()
		{
			base.CheckProperties();
		}
		#endregion
	}
}
