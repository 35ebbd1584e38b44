/*
 * Models a two-byte event that carries one party character id in byte 1. DecodeData stores that
 * byte under "Party", and EncodeData writes the opcode and the byte back. PartyCharacter converts
 * between the stored number and eventPartyCharactersID.
 */
using System;

namespace soldier.Events
{
    /// <summary>
    /// Set one Party Character as playable
    /// </summary>
    public class EVT_PC : FF7EventObject
    {
        public EVT_PC()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_PC;

            /// Register Size
            Size = 2;

            /// Register properties
            _properties.Add("Party");
        } /// Cstr

        public delegate string DataToStringFunc(EVT_PC pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_PC pEvent) {
            // The enum is formatted by its name when the value is defined, and as its number
            // otherwise.
            return String.Format("SetPlayable( {0} )", pEvent.PartyCharacter);
        };
        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString

        public eventPartyCharactersID PartyCharacter
        {
            get
            {
                return (eventPartyCharactersID)Params["Party"];
            }
            set
            {
                // Only the low byte of the enum value is stored.
                Params["Party"] = (byte)value;
            }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("Party", Data[1]);
        } /// DecodeData

        internal override void EncodeData()
        {
            Data = new byte[Size];

            /// OpCode
            Data[0] = (byte)OpCode;

            // Data is reallocated at Size on each encode, so any earlier bytes are replaced.
            Data[1] = (byte)Params["Party"];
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
