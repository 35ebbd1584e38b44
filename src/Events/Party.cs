/*
 * Defines four event-script opcodes whose operands are plain bytes rather than bank and address
 * pairs. Each class reads fixed offsets of Data into Params in DecodeData and writes the same
 * offsets back in EncodeData, with byte 0 holding the opcode. Data is allocated from Size and
 * filled in place, so the encoded length always equals Size.
 */
namespace soldier.Events
{
    public class EVT_MMBLK : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_MMBLK pEvent);
        /// <summary>
        /// Prints the character through its eventPartyCharactersID enum value.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (EVT_MMBLK pEvent) => { return string.Format("LockCharacter( {0} )", pEvent.Character); };


        public EVT_MMBLK()
        {
            OpCode = eventOpCodes.EVT_MMBLK;
            // Two bytes: opcode, then one character byte.
            Size = 2;
            _properties.Add("Character");
        }

        public eventPartyCharactersID Character
        {
            get { return (eventPartyCharactersID)Params["Character"]; }
            set { Params["Character"] = (byte)value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("Character", Data[1]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];

            Data[0] = (byte)OpCode;
            Data[1] = (byte)Character;
        }

        internal void checkProperties()
        {
            CheckProperties();
        }


        public override string ToString() { return DataToStringPrototype(this); }
    }
    public class EVT_SLIP : FF7EventObject
    {
        public EVT_SLIP()
        {
            OpCode = eventOpCodes.EVT_SLIP;
            Size = 2;
            _properties.Add("Switch");
        }

        public bool EnableSlipability
        {
            // Inverted flag: a stored 0 means enabled and any other value means disabled, so
            // setting true writes 0.
            get { return Params["Switch"] == 0L; }
            set { Params["Switch"] = value ? 0L : 1L; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("Switch", Data[1]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];

            Data[0] = (byte)OpCode;
            // Writes the raw Params value, so a nonzero byte decoded from Data is kept as it was
            // rather than reduced to 1.
            Data[1] = (byte)Params["Switch"];
        }

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
    public class EVT_PTURA : FF7EventObject
    {
        /// <summary>
        /// Four bytes: opcode, party member, speed and turn, each a single byte in that order.
        /// </summary>
        public EVT_PTURA()
        {
            OpCode = eventOpCodes.EVT_PTURA;
            Size = 4;
            _properties.Add("Party");
            _properties.Add("Speed");
            _properties.Add("Turn");
        }

        public eventPartyMembersID PartyMember
        {
            get { return (eventPartyMembersID)Params["Party"]; }
            set { Params["Party"] = (byte)value; }
        }

        public byte Speed
        {
            get { return (byte)Params["Speed"]; }
            set { Params["Speed"] = value; }
        }

        public byte Turn
        {
            get { return (byte)Params["Turn"]; }
            set { Params["Turn"] = value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("Party", Data[1]);
            Params.Add("Speed", Data[2]);
            Params.Add("Turn", Data[3]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];

            Data[0] = (byte)OpCode;
            Data[1] = (byte)Params["Party"];
            Data[2] = (byte)Params["Speed"];
            Data[3] = (byte)Params["Turn"];
        }

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
    public class EVT_CHAR : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_CHAR pEvent);
        /// <summary>
        /// The default text leaves out ModelId, so packets with different model bytes render the
        /// same.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (EVT_CHAR pEvent) => { return string.Format("LoadNextAvailableModel()"); };


        public EVT_CHAR()
        {
            OpCode = eventOpCodes.EVT_CHAR;
            // Two bytes: opcode, then the model byte stored under the MODEL key.
            Size = 2;
            _properties.Add("MODEL");
        }

        public byte ModelId
        {
            get { return (byte)Params["MODEL"]; }
            set { Params["MODEL"] = value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("MODEL", Data[1]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];

            Data[0] = (byte)OpCode;
            Data[1] = (byte)Params["MODEL"];
        }

        internal void checkProperties()
        {
            CheckProperties();
        }


        public override string ToString() { return DataToStringPrototype(this); }
    }
}
