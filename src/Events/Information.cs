/*
 * Defines event-script opcodes that hold their operands in the inherited Params table and convert
 * them to and from the raw Data bytes. DecodeData clears Params and refills it from Data, where
 * byte 0 is the opcode and later bytes hold bank selectors and operand values. EncodeData rebuilds
 * Data from the typed properties in the same byte order. The typed properties are views over
 * Params keys, so a value set through a property reaches Data only when EncodeData runs afterward.
 * Where two operands share one byte, the first operand's bank sits in the high nibble and the
 * second's in the low nibble, and ToString in each class routes through a replaceable static
 * delegate.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_PXYZI : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_PXYZI pEvent);
        /// <summary>
        /// Public and static, so assigning a new delegate changes ToString for every EVT_PXYZI
        /// instance; the default falls back to the inherited DefaultToString.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (EVT_PXYZI pEvent) => { return pEvent.DefaultToString(); };


        public EVT_PXYZI()
        {
            OpCode = eventOpCodes.EVT_PXYZI;
            Size = 8;
            _properties.Add("BankX");
            _properties.Add("BankY");
            _properties.Add("BankZ");
            _properties.Add("BankI");
            _properties.Add("ValueX");
            _properties.Add("ValueY");
            _properties.Add("ValueZ");
            _properties.Add("ValueI");
            _properties.Add("Party");
        }

        public StrVariables X
        {
            // Builds a fresh StrVariables from the two Params entries on every read, so changing
            // the returned value leaves Params untouched until it is assigned back through the
            // setter.
            get { return new StrVariables((eventBanks)Params["BankX"], Params["ValueX"]); }
            set { Params["BankX"] = (ushort)value.bank; Params["ValueX"] = value.address; }
        }

        public StrVariables Y
        {
            get { return new StrVariables((eventBanks)Params["BankY"], Params["ValueY"]); }
            set { Params["BankY"] = (ushort)value.bank; Params["ValueY"] = value.address; }
        }

        public StrVariables Z
        {
            get { return new StrVariables((eventBanks)Params["BankZ"], Params["ValueZ"]); }
            set { Params["BankZ"] = (ushort)value.bank; Params["ValueZ"] = value.address; }
        }

        /// <summary>
        /// Reads and writes the BankI/ValueI pair, which is the fourth operand in the packet.
        /// </summary>
        public StrVariables TriangleId
        {
            get { return new StrVariables((eventBanks)Params["BankI"], Params["ValueI"]); }
            set { Params["BankI"] = (ushort)value.bank; Params["ValueI"] = value.address; }
        }

        public eventPartyMembersID PartyMember
        {
            get { return (eventPartyMembersID)Params["Party"]; }
            set { Params["Party"] = (byte)value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            // Splits the packed bank byte; 0x31 gives BankX 3 (0x31 >> 4) and BankY 1 (0x31 &
            // 0xF).
            Params.Add("BankX", (Data[1] >> 4));
            Params.Add("BankY", (Data[1] & 0xF));
            Params.Add("BankZ", (Data[2] >> 4));
            Params.Add("BankI", (Data[2] & 0xF));
            Params.Add("Party", Data[3]);
            // The values follow the party byte at offset 3, one byte each at offsets 4 through 7,
            // read with the same length and flag that EncodeData writes back.
            Params.Add("ValueX", DecodeOper(Data, 4, zlen.Z_BYTE, false));
            Params.Add("ValueY", DecodeOper(Data, 5, zlen.Z_BYTE, false));
            Params.Add("ValueZ", DecodeOper(Data, 6, zlen.Z_BYTE, false));
            Params.Add("ValueI", DecodeOper(Data, 7, zlen.Z_BYTE, false));
        }

        internal override void EncodeData()
        {
            // This array is replaced by Code.ToArray() below, so the encoded length comes from the
            // bytes appended rather than from Size.
            Data = new byte[Size];
            List<byte> Code = new List<byte>();

            Code.Add((byte)OpCode);
            // Packs two banks into one byte with the first in the high nibble; banks 3 and 1 give
            // 0x30 + 0x01 = 0x31. Banks must stay within 0 to 15 for DecodeData to split them back
            // apart.
            Code.Add((byte)(((byte)X.bank << 4) + (byte)Y.bank));
            Code.Add((byte)(((byte)Z.bank << 4) + (byte)TriangleId.bank));
            // Party is written straight from Params, between the two bank bytes and the values,
            // which matches offset 3 in DecodeData.
            Code.Add((byte)Params["Party"]);
            Code.AddRange(EncodeOper(X.address, zlen.Z_BYTE, false));
            Code.AddRange(EncodeOper(Y.address, zlen.Z_BYTE, false));
            Code.AddRange(EncodeOper(Z.address, zlen.Z_BYTE, false));
            Code.AddRange(EncodeOper(TriangleId.address, zlen.Z_BYTE, false));

            Data = Code.ToArray();
        }

        /// <summary>
        /// Internal wrapper that forwards to the inherited CheckProperties.
        /// </summary>
        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString() { return DataToStringPrototype(this); }
    }
    public class EVT_MOVE : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_MOVE pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_MOVE pEvent) => { return string.Format("AnimationMoveTo( X={0}, Y={1} )", pEvent.DecodeVariable(pEvent.X), pEvent.DecodeVariable(pEvent.Y)); };


        /// <summary>
        /// Six bytes: opcode, the packed X/Y bank byte, then a two-byte X value and a two-byte Y
        /// value.
        /// </summary>
        public EVT_MOVE()
        {
            OpCode = eventOpCodes.EVT_MOVE;
            Size = 6;
            _properties.Add("BankX");
            _properties.Add("BankY");
            _properties.Add("ValueX");
            _properties.Add("ValueY");
        }

        public StrVariables X
        {
            get { return new StrVariables((eventBanks)Params["BankX"], Params["ValueX"]); }
            set { Params["BankX"] = (ushort)value.bank; Params["ValueX"] = value.address; }
        }

        public StrVariables Y
        {
            get { return new StrVariables((eventBanks)Params["BankY"], Params["ValueY"]); }
            set { Params["BankY"] = (ushort)value.bank; Params["ValueY"] = value.address; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("BankX", (Data[1] >> 4));
            Params.Add("BankY", (Data[1] & 0xF));
            // The words sit at offsets 2 and 4. These calls pass true as the last DecodeOper
            // argument, unlike the byte operands elsewhere in this file, and EncodeData passes the
            // same value so a packet re-encodes as read.
            Params.Add("ValueX", DecodeOper(Data, 2, zlen.Z_WORD, true));
            Params.Add("ValueY", DecodeOper(Data, 4, zlen.Z_WORD, true));
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> Code = new List<byte>();

            Code.Add((byte)OpCode);
            Code.Add((byte)(((byte)X.bank << 4) + (byte)Y.bank));
            Code.AddRange(EncodeOper(X.address, zlen.Z_WORD, true));
            Code.AddRange(EncodeOper(Y.address, zlen.Z_WORD, true));

            Data = Code.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString() { return DataToStringPrototype(this); }
    }

    public class EVT_ANIMi2 : FF7EventAnim1
    {
        public delegate string DataToStringFunc(EVT_ANIMi2 pEvent);
        /// <summary>
        /// Passes only the format text to the inherited dataToString.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (EVT_ANIMi2 pEvent) => { return pEvent.dataToString("Play animation {0} at speed {1} (STAY-WAIT)"); };


        /// <summary>
        /// The operand layout comes from FF7EventAnim1; this constructor sets only the opcode and
        /// the three-byte size.
        /// </summary>
        public EVT_ANIMi2()
        {
            OpCode = eventOpCodes.EVT_ANIMi2;
            Size = 3;
        }

        public override string ToString() { return DataToStringPrototype(this); }
    }

    public class EVT_ASPED : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_ASPED pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_ASPED pEvent) => { return string.Format("SetAnimationSpeed( {0} )", pEvent.DecodeVariable(pEvent.Speed)); };


        /// <summary>
        /// Four bytes: opcode, a whole byte for the bank, then a two-byte speed value.
        /// </summary>
        public EVT_ASPED()
        {
            OpCode = eventOpCodes.EVT_ASPED;
            Size = 4;
            _properties.Add("BankS");
            _properties.Add("ValueS");
        }

        public StrVariables Speed
        {
            get { return new StrVariables((eventBanks)Params["BankS"], Params["ValueS"]); }
            set { Params["BankS"] = (ushort)value.bank; Params["ValueS"] = value.address; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            // Here the bank takes the full byte rather than a nibble, so EncodeData writes it
            // unshifted.
            Params.Add("BankS", Data[1]);
            Params.Add("ValueS", DecodeOper(Data, 2, zlen.Z_WORD, false));
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> Code = new List<byte>();

            Code.Add((byte)OpCode);
            Code.Add((byte)Speed.bank);
            Code.AddRange(EncodeOper(Speed.address, zlen.Z_WORD, false));

            Data = Code.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString() { return DataToStringPrototype(this); }
    }

    public class EVT_MVIEF : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_MVIEF pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_MVIEF pEvent) => { return string.Format("{0} = GetCurrentMovieFrame()", pEvent.DecodeVariable(pEvent.CurrentMovieFrame)); };


        /// <summary>
        /// Three bytes: opcode, bank, then a one-byte value.
        /// </summary>
        public EVT_MVIEF()
        {
            OpCode = eventOpCodes.EVT_MVIEF;
            Size = 3;
            _properties.Add("Bank");
            _properties.Add("Value");
        }

        public StrVariables CurrentMovieFrame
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
            Code.Add((byte)CurrentMovieFrame.bank);
            Code.AddRange(EncodeOper(CurrentMovieFrame.address, zlen.Z_BYTE, false));

            Data = Code.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString() { return DataToStringPrototype(this); }
    }

    public class EVT_BGOFF : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_BGOFF pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_BGOFF pEvent) => { return string.Format("DeactivateBackgroundArea( Area={0}, Layer={1} )", pEvent.DecodeVariable(pEvent.BackgroundArea), pEvent.DecodeVariable(pEvent.Layer)); };


        /// <summary>
        /// Four bytes: opcode, the packed area/layer bank byte, then one byte each for area and
        /// layer.
        /// </summary>
        public EVT_BGOFF()
        {
            OpCode = eventOpCodes.EVT_BGOFF;
            Size = 4;
            _properties.Add("BankX");
            _properties.Add("BankY");
            _properties.Add("ValueX");
            _properties.Add("ValueY");
        }

        public StrVariables BackgroundArea
        {
            get { return new StrVariables((eventBanks)Params["BankX"], Params["ValueX"]); }
            set { Params["BankX"] = (ushort)value.bank; Params["ValueX"] = value.address; }
        }

        public StrVariables Layer
        {
            get { return new StrVariables((eventBanks)Params["BankY"], Params["ValueY"]); }
            set { Params["BankY"] = (ushort)value.bank; Params["ValueY"] = value.address; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("BankX", (Data[1] >> 4));
            Params.Add("BankY", (Data[1] & 0xF));
            Params.Add("ValueX", DecodeOper(Data, 2, zlen.Z_BYTE, false));
            Params.Add("ValueY", DecodeOper(Data, 3, zlen.Z_BYTE, false));
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> Code = new List<byte>();

            Code.Add((byte)OpCode);
            // Area bank goes in the high nibble and layer bank in the low nibble, the same split
            // DecodeData reverses.
            Code.Add((byte)(((byte)BackgroundArea.bank << 4) + (byte)Layer.bank));
            Code.AddRange(EncodeOper(BackgroundArea.address, zlen.Z_BYTE, false));
            Code.AddRange(EncodeOper(Layer.address, zlen.Z_BYTE, false));

            Data = Code.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString() { return DataToStringPrototype(this); }
    }

    public class EVT_DECi : EVT_OPE2B
    {
        public delegate string DataToStringFunc(EVT_DECi pEvent);
        /// <summary>
        /// Shows only Destination; the operand fields and their decoding come from EVT_OPE2B.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (EVT_DECi pEvent) => { return string.Format("{0}--", pEvent.DecodeVariable(pEvent.Destination)); };


        /// <summary>
        /// Sets only the opcode and a three-byte size, while fields and encoding are inherited from
        /// EVT_OPE2B.
        /// </summary>
        public EVT_DECi()
        {
            OpCode = eventOpCodes.EVT_DECi;
            Size = 3;
        }

        public override string ToString() { return DataToStringPrototype(this); }
    }

    public class EVT_MUL : EVT_OPEB
    {
        public delegate string DataToStringFunc(EVT_MUL pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_MUL pEvent) => { return string.Format("{0} *= {1}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source)); };


        /// <summary>
        /// Four bytes, with Destination and Source inherited from EVT_OPEB; the default text shows
        /// them as a compound multiply.
        /// </summary>
        public EVT_MUL()
        {
            OpCode = eventOpCodes.EVT_MUL;
            Size = 4;
        }

        public override string ToString() { return DataToStringPrototype(this); }
    }
}
