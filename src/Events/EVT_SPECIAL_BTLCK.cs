/*
 * Models a three-byte special event whose 16-bit opcode fills bytes 0 and 1, high byte first,
 * followed by a switch byte at index 2. DisableBattles maps that switch to a bool, and the display
 * shows it as BattleLock( True/False ).
 */
using System;

namespace soldier.Events
{
    /// <summary>
    /// Enable/Disable Battles
    /// </summary>
    public class EVT_SPECIAL_BTLCK : FF7EventObject
    {
        public EVT_SPECIAL_BTLCK()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_SPECIAL_BTLCK;

            /// Register Size
            Size = 3;

            /// Register properties
            _properties.Add("Switch");
        } /// Cstr

        public delegate string DataToStringFunc(EVT_SPECIAL_BTLCK pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_SPECIAL_BTLCK pEvent) {
            return String.Format("BattleLock( {0} )", pEvent.DisableBattles);
        };
        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString

        /// <summary>
        /// Only a value of 1 means disabled, so any other decoded byte, such as 2, reads as false.
        /// Setting the property stores 1 or 0.
        /// </summary>
        public bool DisableBattles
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

            // The switch is at index 2 because the opcode takes the first two bytes.
            Params.Add("Switch", Data[2]);
        } /// DecodeData

        internal override void EncodeData()
        {
            // The opcode is split big-endian. For example, an opcode of 0x1234 would give Data[0]
            // = 0x12 and Data[1] = 0x34.
            Data = new byte[Size];

            /// OpCode
            Data[0] = (byte)(((ushort)OpCode) >> 8);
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
