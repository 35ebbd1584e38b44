/*
 * Models a four-byte instruction that stores a byte-sized Source into Destination. Byte 1 packs
 * both banks as nibbles, byte 2 holds the destination address and byte 3 the source address, both
 * byte-sized. DecodeData and EncodeData follow this order, and the Source and Destination
 * properties wrap the four Params entries they share.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    /// <summary>
    /// Copy the Low Byte of Source in Destination
    /// Example : EVT_SETBYTE( UF400, 2 ) -- Put 2 into UByte F4000 (0 if invalid)
    /// </summary>
    public class EVT_SETBYTE : FF7EventObject
    {
        public EVT_SETBYTE()
            : base()
        {
            /// Register OpCode
            OpCode = eventOpCodes.EVT_SETBYTE;

            /// Register Size
            Size = 4;

            /// Register properties
            _properties.Add("SrcBank");
            _properties.Add("DstBank");
            _properties.Add("SrcValue");
            _properties.Add("DstValue");
        } /// Cstr

        /// <summary>
        /// Function pointer
        /// </summary>
        public delegate string DataToStringFunc(EVT_SETBYTE pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_SETBYTE pEvent) {
            // The "(B)" suffix marks this as a byte assignment, in contrast to the other
            // assignment events.
            return String.Format("{0} = {1} (B)", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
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
                Params["SrcBank"] = (UInt16)value.bank;
                Params["SrcValue"] = (UInt16)value.address;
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
                Params["DstBank"] = (UInt16)value.bank;
                Params["DstValue"] = (UInt16)value.address;
            }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            // Source bank is the low nibble and destination bank the high nibble. For example,
            // 0x31 gives SrcBank 1 and DstBank 3.
            Params.Add("SrcBank", (Data[1] & 0x0F));
            Params.Add("DstBank", (Data[1] & 0xF0) >> 4);

            // Unlike EVT_HBYTE, the source is read as a single byte, which is why Size is 4 rather
            // than 5.
            Params.Add("SrcValue", DecodeOper(Data, 3, zlen.Z_BYTE));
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

            // Adding to the zeroed low nibble packs the source bank after the destination operand
            // is appended. For example, 0x30 plus bank 1 gives 0x31.
            arr[1] += (byte)Source.bank;

            /// Source
            arr.AddRange(EncodeOper(Source.address, zlen.Z_BYTE));

            // The array length follows from the two Z_BYTE operands plus two header bytes.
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
