using System;

namespace soldier.Events
{
    /// <summary>
    /// Add 1 to the Variable (byte)
    /// </summary>
    public class EVT_INC2i : EVT_OPE2B
    {
        /// <summary>
        /// Only a destination operand; the layout comes from EVT_OPE2B.
        /// </summary>
        public EVT_INC2i()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_INC2i;

            /// Register Size
            Size = 3;
        } /// Cstr

        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_INC2i pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_INC2i pEvent) {
            // The text is the same as EVT_INCi, so only the opcode distinguishes them.
            return String.Format("{0}++", pEvent.DecodeVariable(pEvent.Destination));
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString
    }
}
