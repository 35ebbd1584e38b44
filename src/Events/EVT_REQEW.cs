/*
 * Defines a three-byte EVT_REQ variant that marks itself as a GOSUB flow type and renders with
 * DefaultToString.
 */
namespace soldier.Events
{
    public class EVT_REQEW : EVT_REQ
    {
        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_REQEW pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_REQEW pEvent) {
            return pEvent.DefaultToString();
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString

        public EVT_REQEW()
            :base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_REQEW;

            /// Register Size
            Size = 3;

            /// Unique type
            EventType = eventFlowTypes.GOSUB;
        } /// Cstr
    }
}
