/*
 * Describes a two-byte backward jump event. Decoding, encoding and checking are handed to
 * FF7EventJMP, each with the arguments false and true, and ToString uses a static delegate.
 */
namespace soldier.Events
{
    /// <summary>
    /// Jump back to a point of the script (0 to 255 bytes before)
    /// </summary>
    public class EVT_JMPB : FF7EventJMP
    {
        public EVT_JMPB()
            : base(eventOpCodes.EVT_JMPB, 2)
        {
        }

        internal override void DecodeData()
        {
            decodeData(false, true);
        }

        internal override void EncodeData()
        {
            encodeData(false, true);
        }

        internal void checkProperties()
        {
            checkProperties(false, true);
        }

        public delegate string DataToStringFunc(EVT_JMPB pEvent);
        /// <summary>
        /// Assigning another delegate here changes the text of every EVT_JMPB, while the default
        /// keeps the base's format.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_JMPB pEvent) {
            return pEvent.DataToString();
        };
        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
