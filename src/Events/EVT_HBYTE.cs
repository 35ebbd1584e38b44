/*
 * Models a five-byte instruction that stores Source >> 8 into Destination, where each operand is a
 * bank plus an address. DecodeData splits byte 1 into two 4-bit bank nibbles, then reads the
 * destination address from byte 2 as a byte and the source address from byte 3 as a word.
 * EncodeData writes the fields back in the same order by reading the Source and Destination
 * properties, which wrap the four Params entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    /// <summary>
    /// Copy the High Byte of Source in Destination
    /// Example : EVT_HBYTE( UF200, MFF00 ) -- Put 0xFF into UByte F2000
    /// </summary>
    public class EVT_HBYTE : FF7EventObject
    {
        public EVT_HBYTE()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_HBYTE;

            /// Register Size
            Size = 5;

            /// Register properties
            _properties.Add("SrcBank");
            _properties.Add("DstBank");
            _properties.Add("SrcValue");
            _properties.Add("DstValue");
        } /// Cstr

        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_HBYTE pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_HBYTE pEvent) {
            // The text shows a right shift by 8, that is, the high byte of Source.
            return String.Format("{0} = {1} >> 8", pEvent.Destination, pEvent.Source);
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        } /// ToString

        public StrVariables Source
        {
            get
            {
                return new StrVariables((eventBanks)Params["SrcBank"], Params["SrcValue"]);
            }
            set
            {
                Params["SrcBank"] = (ushort)value.bank;
                Params["SrcValue"] = (ushort)value.address;
            }
        }

        public StrVariables Destination
        {
            get
            {
                return new StrVariables((eventBanks)Params["DstBank"], Params["DstValue"]);
            }
            set
            {
                Params["DstBank"] = (ushort)value.bank;
                Params["DstValue"] = (ushort)value.address;
            }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            // The low nibble holds the source bank and the high nibble holds the destination bank.
            // For example, byte 0x52 gives SrcBank 2 and DstBank 5.
            Params.Add("SrcBank", (Data[1] & 0x0F));
            Params.Add("DstBank", (Data[1] & 0xF0) >> 4);

            Params.Add("SrcValue", DecodeOper(Data, 3, zlen.Z_WORD));
            // In the byte stream the destination operand comes before the source, even though it
            // is added to Params second.
            Params.Add("DstValue", DecodeOper(Data, 2, zlen.Z_BYTE));
        } /// DecodeData

        internal override void EncodeData()
        {
            List<byte> arr = new List<byte>();

            arr.Add((byte)OpCode);

            /// Banks
            arr.Add((byte)((byte)Destination.bank << 4));

            /// Destination first !!
            arr.AddRange(EncodeOper(Destination.address, zlen.Z_BYTE));

            // The destination bank was already shifted into the high nibble, which leaves the low
            // nibble zero, so adding the source bank fills it. For example, destination bank 5
            // gives 0x50, and source bank 2 then makes 0x52, which matches DecodeData.
            arr[1] += (byte)Source.bank;

            /// Source
            arr.AddRange(EncodeOper(Source.address, zlen.Z_WORD));

            // The length of Data comes from the encoded operands, not from Size.
            Data = arr.ToArray();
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
