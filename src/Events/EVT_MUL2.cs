/*
 * Defines a five-byte multiply-assign event that takes EVT_OPEW's layout (nibble-packed banks, a
 * byte destination and a signed word source) and prints it as destination *= source.
 */
namespace soldier.Events
{
	public class EVT_MUL2 : EVT_OPEW
    {
		public delegate string DataToStringFunc(EVT_MUL2 pEvent);
		public static DataToStringFunc DataToStringPrototype = (EVT_MUL2 pEvent) => string.Format("{0} *= {1}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));

		public EVT_MUL2() : base()
        {
            this.OpCode = eventOpCodes.EVT_MUL2;
            this.Size = 5;
		}

		public override string ToString()
		{
			return DataToStringPrototype(this);
		}
	}
}
