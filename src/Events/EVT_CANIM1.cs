/*
 * Defines a five-byte character animation event whose fields and decoding come from FF7EventAnim2.
 * Only the opcode, the size and the display text are set here.
 */
namespace soldier.Events
{
    /// <summary>
    /// Character Animation 1
    /// </summary>
    public class EVT_CANIM1 : FF7EventAnim2
    {
        public EVT_CANIM1()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_CANIM1;

            /// Register Size
            Size = 5;
        } /// Cstr

        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_CANIM1 pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_CANIM1 pEvent) {
            // The four placeholders are filled by the inherited dataToString. This text ends in
            // "(RETURN-WAIT)", which is what tells it apart from EVT_CANIM2.
            return pEvent.dataToString("Play frames {0}-{1} of animation {2} at speed {3} (RETURN-WAIT)");
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString
    }
}
