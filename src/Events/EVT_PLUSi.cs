/*
 * Models a four-byte add-assign event opcode whose text comes from a shared static delegate.
 */
namespace soldier.Events
{
    public class EVT_PLUSi : EVT_OPEB
    {
        public delegate string DataToStringFunc(EVT_PLUSi pEvent);

        /// <summary>
        /// Replacing this delegate changes the ToString output of every instance at once.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = new DataToStringFunc((EVT_PLUSi pEvent) =>
        {
            return string.Format("{0} += {1}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
        }
        );

        public EVT_PLUSi()
        {
            OpCode = eventOpCodes.EVT_PLUSi;
            Size = 4;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
