/*
 * Encodes and decodes a three-byte background-clear event: the opcode, a bank byte, then one
 * operand byte read through DecodeOper. DecodeData fills Params from Data, BackgroundArea turns
 * those two entries into a StrVariables pair, and EncodeData rebuilds Data from that accessor, so
 * Params must hold both keys before encoding or display.
 */
using System.Collections.Generic;

namespace soldier.Events
{
	public class EVT_BGCLR : FF7EventObject
	{
		public EVT_BGCLR()
		{
			this.OpCode = eventOpCodes.EVT_BGCLR;
			this.Size = 3;
			this._properties.Add("Bank");
			this._properties.Add("Value");
		}

		#region Accessors
		public StrVariables BackgroundArea
		{
			get { return new StrVariables((eventBanks)(int)Params["Bank"], (long)Params["Value"]); }
			set { Params["Bank"] = (long)(ushort)(int)value.bank;
			      Params["Value"] = value.address; }
		}
		#endregion


		#region Conversion entry / event
		internal override void DecodeData()
		{
			Params.Clear();
			Params.Add("Bank", Data[1]);
			Params.Add("Value", DecodeOper(Data, 2, zlen.Z_BYTE, false));
		}

		internal override void EncodeData()
		{
			Data = new byte[Size];
			List<byte> LByte = new List<byte>();
			
			LByte.Add((byte)OpCode);
			// The bank is written as a whole byte, not packed into a nibble as in the other
			// multi-variable events here.
			LByte.Add((byte)BackgroundArea.bank);
			LByte.AddRange(EncodeOper(BackgroundArea.address, zlen.Z_BYTE, false));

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

		public static DataToStringFunc DataToStringPrototype = pEvent => string.Format("BackgroundClear( {0} )", pEvent.DecodeVariable(pEvent.BackgroundArea));

		public delegate string DataToStringFunc(EVT_BGCLR pEvent);
		#endregion
	}
}
