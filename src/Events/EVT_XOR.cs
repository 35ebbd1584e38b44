/*
 * Defines a four-byte bitwise XOR event on EVT_OPEB. Only the opcode, the size and the display
 * text are set here.
 */
using System;

namespace soldier.Events
{
    /// <summary>
    /// Bitwise XOR Destination, Source
    /// </summary>
    public class EVT_XOR : EVT_OPEB
    {
        public EVT_XOR()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_XOR;

            /// Register Size
            Size = 4;
        } /// Cstr

        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_XOR pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_XOR pEvent) {
            // Destination appears twice because it is both an operand and the target, giving text
            // such as "A = A XOR B".
            return String.Format("{0} = {1} XOR {2}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString
    }
}
