using System;

namespace soldier.Events
{
    /// <summary>
    /// Add 1 to the Variable
    /// </summary>
    public class EVT_INCi : EVT_OPE2B
    {
        /// <summary>
        /// Same layout and size as EVT_INC2i; only the opcode differs.
        /// </summary>
        public EVT_INCi()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_INCi;

            /// Register Size
            Size = 3;
        } /// Cstr

        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_INCi pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_INCi pEvent) {
            // Renders identically to EVT_INC2i.
            return String.Format("{0}++", pEvent.DecodeVariable(pEvent.Destination));
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString
    }
}
