/*
 * Defines a three-byte event that reuses the EVT_OPE2B encoding with its own opcode and prints as
 * the Destination variable followed by ++.
 */
namespace soldier.Events
{
	public class EVT_INC : EVT_OPE2B
	{
		public EVT_INC()
		{
			this.OpCode = eventOpCodes.EVT_INC;
			this.Size = 3;
		}

		public override string ToString()
		{
			return DataToStringPrototype(this);
		}

		public static DataToStringFunc DataToStringPrototype = pEvent => string.Format("{0}++", pEvent.DecodeVariable(pEvent.Destination));

		public delegate string DataToStringFunc(EVT_INC pEvent);
	}
}
