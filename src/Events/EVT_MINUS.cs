using System;
using System.Linq;

namespace soldier.Events
{
    /// <summary>
    /// Subtract the Value from the Variable
    /// </summary>
    public class EVT_MINUS : EVT_OPEB
    {
        /// <summary>
        /// Same layout and size as EVT_MINUSi; only the opcode differs.
        /// </summary>
        public EVT_MINUS()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_MINUS;

            /// Register Size
            Size = 4;
        } /// Cstr

        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_MINUS pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_MINUS pEvent) {
            // The text is identical to EVT_MINUSi, so the two cannot be told apart in the rendered
            // output.
            return String.Format("{0} -= {1}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString
    }
}
