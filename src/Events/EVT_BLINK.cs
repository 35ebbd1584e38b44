/*
 * Models a two-byte event instruction whose only field is one switch byte. DecodeData copies byte
 * 1 of Data into the "Switch" parameter, and EncodeData rebuilds Data from OpCode and that
 * parameter. EnableBlinkEyes reads and writes the same parameter with inverted sense.
 */
namespace soldier.Events
{
    /// <summary>
    /// Enable/Disable Blink Eyes
    /// </summary>
    public class EVT_BLINK : FF7EventObject
    {
        public EVT_BLINK()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_BLINK;

            /// Register Size
            Size = 2;

            /// Register properties
            _properties.Add("Switch");
        } /// Cstr

        public delegate string DataToStringFunc(EVT_BLINK pEvent);
        /// <summary>
        /// The delegate is static and can be replaced, so reassigning it changes how every
        /// EVT_BLINK instance renders. The default defers to DefaultToString.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_BLINK pEvent) {
            return pEvent.DefaultToString();
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString

        /// <summary>
        /// A switch of 0 reads as true, and any other decoded byte, such as 1 or 2, reads as false.
        /// Setting true stores 0 and setting false stores 1.
        /// </summary>
        public bool EnableBlinkEyes
        {
            get
            {
                return (Params["Switch"] == 0);
            }
            set
            {
                Params["Switch"] = ((value) ? 0 : 1);
            }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("Switch", Data[1]);
        } /// DecodeData

        internal override void EncodeData()
        {
            Data = new byte[Size];

            /// OpCode
            Data[0] = (byte)OpCode;

            // The cast keeps only the low 8 bits of the stored parameter.
            Data[1] = (byte)Params["Switch"];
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
