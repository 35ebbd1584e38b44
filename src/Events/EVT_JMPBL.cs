/*
 * Defines a three-byte jump event that hands decoding, encoding and property checking to
 * FF7EventJMP. It passes the same pair of true flags to each call, so all three agree on one
 * layout.
 */
namespace soldier.Events
{
    /// <summary>
    /// Event file index
    /// </summary>
    public class EVT_JMPBL : FF7EventJMP
    {
        /// <summary>
        /// The base constructor receives the opcode and the size of 3 directly.
        /// </summary>
        public EVT_JMPBL()
            : base(eventOpCodes.EVT_JMPBL, 3)
        { /// Cstr
        } /// Cstr

        internal override void DecodeData()
        {
            decodeData(true, true);
        } /// DecodeData

        internal override void EncodeData()
        {
            encodeData(true, true);
        } /// EncodeData

        /// <summary>
        /// Function for type checking.
        /// </summary>
        internal void checkProperties()
        {
            checkProperties(true, true);
        } /// checkProperties

        public delegate string DataToStringFunc(EVT_JMPBL pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_JMPBL pEvent) {
            // The default text comes from the inherited DataToString.
            return pEvent.DataToString();
        };
        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString
    }
}
