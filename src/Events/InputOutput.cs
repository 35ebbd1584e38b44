/*
 * Defines several event-script opcodes: a conditional built on FF7EventIF, and classes that carry
 * window ids, variable ids and bank-addressed operands. Each class other than the conditional maps
 * Params entries to typed properties, refills Params from Data in DecodeData and rebuilds Data
 * from those properties in EncodeData, so both methods must agree on byte offsets. The conditional
 * hands decoding, encoding and checking to its base with one shared set of length and flag
 * arguments. In several classes the Params key list is ordered differently from the bytes, so the
 * offsets in DecodeData, not the key order, define the layout.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_IFUWL : FF7EventIF
    {
        public delegate string DataToStringFunc(EVT_IFUWL pEvent);
        /// <summary>
        /// Decodes both operands as words with the same flag that the three overrides below pass.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (EVT_IFUWL pEvent) =>
            pEvent.DataToString("If-uw( [P1] ) Then", pEvent.DecodeParamValue(pEvent.FirstValue, zlen.Z_WORD, false), pEvent.DecodeParamValue(pEvent.SecondValue, zlen.Z_WORD, false));

        /// <summary>
        /// Passes the opcode and the size 9 to the FF7EventIF constructor instead of setting them
        /// in the body.
        /// </summary>
        public EVT_IFUWL() : base(eventOpCodes.EVT_IFUWL, 9)
        {
        }

        /// <summary>
        /// Decode, encode and check all pass Z_WORD, false, true; changing one call without the
        /// others would let a decoded packet re-encode differently.
        /// </summary>
        internal override void DecodeData() { DecodeData(zlen.Z_WORD, false, true); }
        internal override void EncodeData() { EncodeData(zlen.Z_WORD, false, true); }
        internal void checkProperties() { CheckProperties(zlen.Z_WORD, false, true); }

        public override string ToString() => DataToStringPrototype(this);
    }

    public class EVT_MPARA : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_MPARA pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_MPARA pEvent) => { return string.Format("SetMessageParameter( W{0}, Var={1}, Value={2} )", pEvent.IdWindow, pEvent.IdVariable, pEvent.DecodeVariable(pEvent.Value)); };


        /// <summary>
        /// Five bytes: opcode, bank, window id, variable id, then a one-byte value; the key order
        /// added here does not follow that layout.
        /// </summary>
        public EVT_MPARA()
        {
            OpCode = eventOpCodes.EVT_MPARA;
            Size = 5;
            _properties.Add("IdWindow");
            _properties.Add("Bank");
            _properties.Add("Value");
            _properties.Add("IdVariable");
        }

        public byte IdWindow
        {
            get { return (byte)Params["IdWindow"]; }
            set { Params["IdWindow"] = value; }
        }

        public StrVariables Value
        {
            get { return new StrVariables((eventBanks)Params["Bank"], Params["Value"]); }
            set { Params["Bank"] = (ushort)value.bank; Params["Value"] = (ushort)value.address; }
        }

        public byte IdVariable
        {
            get { return (byte)Params["IdVariable"]; }
            set { Params["IdVariable"] = value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("Bank", Data[1]);
            // The value is the last byte at offset 4, even though it is added to Params right
            // after its bank.
            Params.Add("Value", DecodeOper(Data, 4, zlen.Z_BYTE, false));
            Params.Add("IdWindow", Data[2]);
            Params.Add("IdVariable", Data[3]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> Code = new List<byte>();

            Code.Add((byte)OpCode);
            Code.Add((byte)Value.bank); 
            Code.Add(IdWindow);
            Code.Add(IdVariable);
            // Appended after both ids so it lands at offset 4, where DecodeData reads it.
            Code.AddRange(EncodeOper(Value.address, zlen.Z_BYTE, false));

            Data = Code.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString() { return DataToStringPrototype(this); }
    }
    public class EVT_WNUMB : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_WNUMB pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_WNUMB pEvent) =>
        {
            string Source = "";
            // When both banks are zero, the two words are read as literals and combined. High 1
            // and low 4 give 1*65536+4 = 65540.
            if (pEvent.SourceHigh.bank == eventBanks.NONE && pEvent.SourceLow.bank == eventBanks.NONE)
            {
                Source = string.Format("{0}", (pEvent.SourceHigh.address * 65536) + pEvent.SourceLow.address);
            }
            else
            {
                StrVariables Source2 = new StrVariables(pEvent.SourceLow.bank, pEvent.SourceLow.address + pEvent.SourceHigh.address);
                Source = pEvent.DecodeVariable(Source2);
            }
            return string.Format("SetWindowNumber( W{0}, Value={1}, Digits={2} )", pEvent.IdWindow, Source, pEvent.NumberOfDigits);
        };


        /// <summary>
        /// Eight bytes: opcode, a packed bank byte, window id, high word at offset 3, low word at
        /// offset 5, and the digit count at offset 7.
        /// </summary>
        public EVT_WNUMB()
        {
            OpCode = eventOpCodes.EVT_WNUMB;
            Size = 8;
            _properties.Add("IdWindow");
            _properties.Add("LowBank");
            _properties.Add("HighBank");
            _properties.Add("LowValue");
            _properties.Add("HighValue");
            _properties.Add("Number");
        }

        public byte IdWindow
        {
            get { return (byte)Params["IdWindow"]; }
            set { Params["IdWindow"] = value; }
        }

        public byte NumberOfDigits
        {
            get { return (byte)Params["Number"]; }
            set { Params["Number"] = value; }
        }

        public StrVariables SourceLow
        {
            get { return new StrVariables((eventBanks)Params["LowBank"], Params["LowValue"]); }
            set { Params["LowBank"] = (ushort)value.bank; Params["LowValue"] = (ushort)value.address; }
        }

        public StrVariables SourceHigh
        {
            get { return new StrVariables((eventBanks)Params["HighBank"], Params["HighValue"]); }
            set { Params["HighBank"] = (ushort)value.bank; Params["HighValue"] = (ushort)value.address; }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            // The low half's bank is the high nibble and the high half's bank the low nibble, the
            // reverse of the word order that follows.
            Params.Add("LowBank", Data[1] >> 4);
            Params.Add("HighBank", Data[1] & 0xF);
            Params.Add("IdWindow", Data[2]);
            Params.Add("HighValue", DecodeOper(Data, 3, zlen.Z_WORD, false));
            Params.Add("LowValue", DecodeOper(Data, 5, zlen.Z_WORD, false));
            Params.Add("Number", Data[7]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> Code = new List<byte>();

            Code.Add((byte)OpCode);
            // The high half's bank fills the low nibble first, then the low half's bank is shifted
            // in on top; low bank 2 and high bank 0 give 0x20.
            Code.Add((byte)SourceHigh.bank);
            Code[1] += (byte)((byte)SourceLow.bank << 4);
            Code.Add(IdWindow);
            
            // High word before low word, matching offsets 3 and 5 in DecodeData.
            Code.AddRange(EncodeOper(SourceHigh.address, zlen.Z_WORD, false));
            Code.AddRange(EncodeOper(SourceLow.address, zlen.Z_WORD, false));
            Code.Add(NumberOfDigits);

            Data = Code.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString() { return DataToStringPrototype(this); }
    }
    public class EVT_STTIM : FF7EventObject
    {
        /// <summary>
        /// Six bytes: opcode, the packed hour/minute bank byte, a whole byte for the seconds bank,
        /// then one byte each for hours, minutes and seconds.
        /// </summary>
        public EVT_STTIM()
        {
            OpCode = eventOpCodes.EVT_STTIM;
            Size = 6;
            _properties.Add("HourBank");
            _properties.Add("MinBank");
            _properties.Add("SecBank");
            _properties.Add("HourValue");
            _properties.Add("MinValue");
            _properties.Add("SecValue");
        }

        public StrVariables Hours
        {
            get { return new StrVariables((eventBanks)Params["HourBank"], Params["HourValue"]); }
            set { Params["HourBank"] = (ushort)value.bank; Params["HourValue"] = (ushort)value.address; }
        }

        public StrVariables Minutes
        {
            get { return new StrVariables((eventBanks)Params["MinBank"], Params["MinValue"]); }
            set { Params["MinBank"] = (ushort)value.bank; Params["MinValue"] = (ushort)value.address; }
        }

        public StrVariables Seconds
        {
            get { return new StrVariables((eventBanks)Params["SecBank"], Params["SecValue"]); }
            set { Params["SecBank"] = (ushort)value.bank; Params["SecValue"] = (ushort)value.address; }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("HourBank", Data[1] >> 4);
            Params.Add("MinBank", Data[1] & 0xF);
            // Unlike the other two banks, this one occupies all of Data[2].
            Params.Add("SecBank", Data[2]);
            Params.Add("HourValue", DecodeOper(Data, 3, zlen.Z_BYTE, false));
            Params.Add("MinValue", DecodeOper(Data, 4, zlen.Z_BYTE, false));
            Params.Add("SecValue", DecodeOper(Data, 5, zlen.Z_BYTE, false));
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> Code = new List<byte>();

            Code.Add((byte)OpCode);
            // Hour bank goes in the high nibble, then the minute bank is added into the low
            // nibble; 1 and 2 give 0x12.
            Code.Add((byte)((byte)Hours.bank << 4));
            Code[1] += (byte)Minutes.bank;
            Code.Add((byte)Seconds.bank);

            Code.AddRange(EncodeOper(Hours.address, zlen.Z_BYTE, false));
            Code.AddRange(EncodeOper(Minutes.address, zlen.Z_BYTE, false));
            Code.AddRange(EncodeOper(Seconds.address, zlen.Z_BYTE, false));

            Data = Code.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
    public class EVT_BTRLD : FF7EventObject
    {
        /// <summary>
        /// Three bytes: opcode, bank, then a one-byte value.
        /// </summary>
        public EVT_BTRLD()
        {
            OpCode = eventOpCodes.EVT_BTRLD;
            Size = 3;
            _properties.Add("Bank");
            _properties.Add("Value");
        }

        public StrVariables BattleResult
        {
            get { return new StrVariables((eventBanks)Params["Bank"], Params["Value"]); }
            set { Params["Bank"] = (ushort)value.bank; Params["Value"] = (ushort)value.address; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("Bank", Data[1]);
            Params.Add("Value", DecodeOper(Data, 2, zlen.Z_BYTE, false));
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> Code = new List<byte>();

            Code.Add((byte)OpCode);
            Code.Add((byte)BattleResult.bank);
            Code.AddRange(EncodeOper(BattleResult.address, zlen.Z_BYTE, false));

            Data = Code.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
    public class EVT_SPECIAL_FLMAT : FF7EventObject
    {
        public EVT_SPECIAL_FLMAT()
        {
            // Two bytes with no operands; both bytes are taken from the opcode value itself.
            OpCode = eventOpCodes.EVT_SPECIAL_FLMAT;
            Size = 2;
        }

        internal override void DecodeData()
        {
            // There are no operands to read, so Params is left empty.
            Params.Clear();
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];

            // Splits the 16-bit opcode high byte first, so an opcode value of 0x1234 writes 0x12
            // then 0x34. No list is used, so Data keeps exactly Size bytes.
            Data[0] = (byte)((ushort)OpCode >> 8);
            Data[1] = (byte)((ushort)OpCode & 0xFF);
        }

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
}
