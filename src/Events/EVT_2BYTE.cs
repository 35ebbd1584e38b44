/*
 * Models the six-byte event that builds a word from two byte variables. DecodeData splits Data
 * into six entries in Params. The Destination, LowSource and HighSource properties read and write
 * those entries as bank and address pairs, and EncodeData packs them back into Data. ToString goes
 * through a static delegate that can be swapped.
 */
using System;
using System.Collections.Generic;

namespace soldier.Events
{
    /// <summary>
    /// Put two bytes together in a word
    /// Example : EVT_2BYTE( UW200, M12, M34 ) -- Put 0x3412 into UWord 200
    /// </summary>
    public class EVT_2BYTE : FF7EventObject
    {
        /// <summary>
        /// Layout: opcode, the destination and first source banks, the second source bank in the
        /// high nibble, a byte destination, then the two byte sources: 6 bytes.
        /// </summary>
        public EVT_2BYTE()
            : base()
        {
            OpCode = eventOpCodes.EVT_2BYTE;
            Size = 6;
            // These names are the same keys that DecodeData puts in Params and that the properties
            // below read.
            _properties.Add("DstBank");
            _properties.Add("Src1Bank");
            _properties.Add("Src2Bank");
            _properties.Add("DstValue");
            _properties.Add("Src1Value");
            _properties.Add("Src2Value");
        }

        public delegate string DataToStringFunc(EVT_2BYTE pEvent);
        /// <summary>
        /// The field is static, so assigning another delegate changes the text of every instance.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_2BYTE pEvent) {
            return String.Format("{0} = ({1} & 0xFF) | ({2} << 8)", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.LowSource), pEvent.DecodeVariable(pEvent.HighSource));
        };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }

        public StrVariables Destination
        {
            get { return new StrVariables((eventBanks)Params["DstBank"], Params["DstValue"]); }
            set { Params["DstBank"] = (ushort)value.bank; Params["DstValue"] = (ushort)value.address; }
        }

        public StrVariables LowSource
        {
            get { return new StrVariables((eventBanks)Params["Src1Bank"], Params["Src1Value"]); }
            set { Params["Src1Bank"] = (ushort)value.bank; Params["Src1Value"] = (ushort)value.address; }
        }

        public StrVariables HighSource
        {
            get { return new StrVariables((eventBanks)Params["Src2Bank"], Params["Src2Value"]); }
            set { Params["Src2Bank"] = (ushort)value.bank; Params["Src2Value"] = (ushort)value.address; }
        }

        internal override void DecodeData()
        {
            // Params is emptied first, so the Add calls below start from no keys when an event is
            // decoded again.
            Params.Clear();
            // With Data[1] = 0x21, the destination bank is 2 and the first source bank is 1, so a
            // bank only round-trips if it is between 0 and 15.
            Params.Add("DstBank", (Data[1] & 0xF0) >> 4);
            Params.Add("Src1Bank", (Data[1] & 0x0F));
            // The low nibble of Data[2] is not read, and EncodeData always writes it as zero.
            Params.Add("Src2Bank", (Data[2] & 0xF0) >> 4);
            Params.Add("DstValue", DecodeOper(Data, 3, zlen.Z_BYTE));
            Params.Add("Src1Value", DecodeOper(Data, 4, zlen.Z_BYTE));
            Params.Add("Src2Value", DecodeOper(Data, 5, zlen.Z_BYTE));
        }

        internal override void EncodeData()
        {
            List<byte> arr = new List<byte>();
            arr.Add((byte)OpCode);
            // The destination bank goes into the high nibble and the first source bank into the
            // low one, mirroring DecodeData.
            arr.Add((byte)(((byte)Destination.bank << 4) | (byte)LowSource.bank));
            arr.Add((byte)((byte)HighSource.bank << 4));
            arr.AddRange(EncodeOper(Destination.address, zlen.Z_BYTE));
            arr.AddRange(EncodeOper(LowSource.address, zlen.Z_BYTE));
            arr.AddRange(EncodeOper(HighSource.address, zlen.Z_BYTE));
            // The array holds the opcode, two bank bytes and three addresses, six bytes in all, as
            // Size states.
            Data = arr.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
