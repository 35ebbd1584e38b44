/*
 * Defines a five-byte animation event on FF7EventAnim2 that differs from EVT_CANIM1 only in its
 * opcode and its "(RETURN)" suffix.
 */
namespace soldier.Events
{
    /// <summary>
    /// Character Animation 2
    /// </summary>
    public class EVT_CANIM2 : FF7EventAnim2
    {
        public EVT_CANIM2()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_CANIM2;

            /// Register Size
            Size = 5;
        } /// Cstr

        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_CANIM2 pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_CANIM2 pEvent) {
            // The inherited dataToString fills frames, animation and speed in placeholder order.
            return pEvent.dataToString("Play frames {0}-{1} of animation {2} at speed {3} (RETURN)");
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString
    }
}
