/*
 * Models a six-byte event that moves a text window. Byte 1 is the window id, and X and Y are
 * 16-bit little-endian values at bytes 2–3 and 4–5. The three properties read and write the Params
 * entries that DecodeData fills and EncodeData serialises.
 */
using System;

namespace soldier.Events
{
    /// <summary>
    /// Move Text Window to location X,Y
    /// </summary>
    public class EVT_WMOVE : FF7EventObject
    {
        public EVT_WMOVE()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_WMOVE;

            /// Register Size
            Size = 6;

            /// Register properties
            _properties.Add("IdWindow");
            _properties.Add("X");
            _properties.Add("Y");
        } /// Cstr

        #region Properties

        public byte IdWindow
        {
            get
            {
                // The cast keeps the low 8 bits of the stored value.
                return (byte)Params["IdWindow"];
            }
            set
            {
                Params["IdWindow"] = value;
            }
        }

        public UInt16 X
        {
            get
            {
                // The cast keeps the low 16 bits, so it matches what EncodeData can write.
                return (UInt16)Params["X"];
            }
            set
            {
                Params["X"] = value;
            }
        }

        public UInt16 Y
        {
            get
            {
                return (UInt16)Params["Y"];
            }
            set
            {
                Params["Y"] = value;
            }
        }

        #endregion /// Properties

        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("IdWindow", Data[1]);
            // The value is low byte first. For example, bytes 0x40 and 0x01 give 0x140, which is
            // 320.
            Params.Add("X", Data[2] + Data[3] * 0x100);
            Params.Add("Y", Data[4] + Data[5] * 0x100);
        } /// DecodeData

        internal override void EncodeData()
        {
            Data = new byte[Size];

            /// OpCode
            Data[0] = (byte)OpCode;

            Data[1] = (byte)Params["IdWindow"];
            Data[2] = (byte)(Params["X"] & 0xFF);
            Data[3] = (byte)(Params["X"] >> 8);
            Data[4] = (byte)(Params["Y"] & 0xFF);
            Data[5] = (byte)(Params["Y"] >> 8);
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
