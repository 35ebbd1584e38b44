namespace soldier.Events
{
    /// <summary>
    /// Display the Item Menu
    /// Used in Seventh Heaven, Item Chest
    /// </summary>
    public class EVT_SPECIAL_CLITM : FF7EventObject
    {
        /// <summary>
        /// This opcode has no operands, only its two opcode bytes.
        /// </summary>
        public EVT_SPECIAL_CLITM()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_SPECIAL_CLITM;

            /// Register Size
            Size = 2;
        } /// Cstr

        internal override void DecodeData()
        {
            // Clears any earlier values so a re-decode never leaves stale entries.
            Params.Clear();
        } /// DecodeData

        internal override void EncodeData()
        {
            Data = new byte[Size];

            /// OpCode
            Data[0] = (byte)(((ushort)OpCode) >> 8);
            Data[1] = (byte)(((ushort)OpCode) & 0xFF);
        } /// EncodeData

        /// <summary>
        /// Function for type checking.
        /// </summary>
        internal void checkProperties()
        {
            base.CheckProperties();
        } /// checkProperties
    }
}
