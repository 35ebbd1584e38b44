/*
 * Defines a five-byte event on the EVT_OPEW layout with its own opcode. It prints as Destination =
 * Destination XOR Source, so the destination is both an input and the result.
 */
namespace soldier.Events
{
	public class EVT_XOR2 : EVT_OPEW
	{
		public EVT_XOR2()
		{
			this.OpCode = eventOpCodes.EVT_XOR2;
			this.Size = 5;
		}

		public override string ToString()
		{
			return DataToStringPrototype(this);
		}

		public static DataToStringFunc DataToStringPrototype = pEvent => string.Format("{0} = {1} XOR {2}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));

		public delegate string DataToStringFunc(EVT_XOR2 pEvent);
	}
}
