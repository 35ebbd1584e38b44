/*
 * Represents a one-byte event that holds only its opcode. Having no parameters, DecodeData just
 * empties Params, EncodeData writes the opcode alone, and ToString always returns DoNothing().
 */
namespace soldier.Events
{
	public class EVT_NOP : FF7EventObject
	{
		public EVT_NOP()
		{
			this.OpCode = eventOpCodes.EVT_NOP;
			this.Size = 1;
		}
		
		
		#region Conversion entry / event
		internal override void DecodeData()
		{
			Params.Clear();
		}

		internal override void EncodeData()
		{
			Data = new byte[Size];
			Data[0] = (byte)OpCode;
		}
		#endregion


		#region Display
		public override string ToString()
		{
			return DataToStringPrototype(this);
		}

		public static DataToStringFunc DataToStringPrototype = pEvent => "DoNothing()";

		public delegate string DataToStringFunc(EVT_NOP pEvent);
		#endregion
	}
}
