using System;

namespace soldier.Events
{
    /// <summary>
    /// Add the Value to the Variable
    /// </summary>
    public class EVT_PLUS2i : EVT_OPEW
    {
        /// <summary>
        /// Operand layout and decoding come from EVT_OPEW; the size must match it.
        /// </summary>
        public EVT_PLUS2i()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_PLUS2i;

            /// Register Size
            Size = 5;            
        } /// Cstr

        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_PLUS2i pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_PLUS2i pEvent) {
            // The text renders addition as +=, with the operands passed through DecodeVariable.
            return String.Format("{0} += {1}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString
    }
}
