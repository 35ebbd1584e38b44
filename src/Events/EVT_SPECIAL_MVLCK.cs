/*
 * Models a three-byte special event with a two-byte opcode and a movie switch at index 2. The
 * encoding is the same as the battle-lock event, and DisableMovies maps the switch to a bool.
 */
namespace soldier.Events
{
    /// <summary>
    /// Enable/Disable Movies
    /// </summary>
    public class EVT_SPECIAL_MVLCK : FF7EventObject
    {
        public EVT_SPECIAL_MVLCK()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_SPECIAL_MVLCK;

            /// Register Size
            Size = 3;

            /// Register properties
            _properties.Add("Switch");
        } /// Cstr

        /// <summary>
        /// Only 1 reads as true, and setting the property stores 1 or 0.
        /// </summary>
        public bool DisableMovies
        {
            get
            {
                return (Params["Switch"] == 1);
            }
            set
            {
                Params["Switch"] = ((value) ? 1 : 0);
            }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            // The switch is read at index 2, after the two opcode bytes.
            Params.Add("Switch", Data[2]);
        } /// DecodeData

        internal override void EncodeData()
        {
            Data = new byte[Size];

            /// OpCode
            Data[0] = (byte)(((ushort)OpCode) >> 8);
            // Byte 1 takes the low 8 bits of the opcode, after the high byte written at index 0.
            Data[1] = (byte)(((ushort)OpCode) & 0xFF);

            Data[2] = (byte)Params["Switch"];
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
