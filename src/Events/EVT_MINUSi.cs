using System;

namespace soldier.Events
{
    /// <summary>
    /// Subtract the Value to the Variable
    /// </summary>
    public class EVT_MINUSi : EVT_OPEB
    {
        /// <summary>
        /// Operand layout comes from EVT_OPEB; the 4 bytes must match it.
        /// </summary>
        public EVT_MINUSi()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_MINUSi;

            /// Register Size
            Size = 4;
        } /// Cstr

        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_MINUSi pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_MINUSi pEvent) {
            // Rendered as -=, with both operands shown through DecodeVariable.
            return String.Format("{0} -= {1}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString
    }
}
