/*
 * Represents an eleven-byte minigame-start event: the opcode, then four little-endian 16-bit words
 * for MapID, X, Y and Z, then a game-specific byte and a game id byte. DecodeData fills Params
 * from Data, the typed properties cast those entries to their exposed types, and EncodeData writes
 * them back in the same byte order.
 */
namespace soldier.Events
{
    /// <summary>
    /// Start a minigame
    /// </summary>
    public class EVT_MINIGAME : FF7EventObject
    {
        public EVT_MINIGAME()
        {
            this.OpCode = eventOpCodes.EVT_MINIGAME;
            this.Size = 11;

            _properties.Add("MapID");
            _properties.Add("X");
            _properties.Add("Y");
            _properties.Add("Z");
            _properties.Add("GameSpecificValue");
            _properties.Add("GameID");
        }

        public ushort MapID {
            get
            {
                return (ushort)Params["MapID"];
            }
            set
            {
                Params["MapID"] = value;
            }
        }
        /// <summary>
        /// X, Y and Z are exposed as signed values. Decoding stores 0–65535, and under the default
        /// unchecked cast, 0xFFFF reads back as -1.
        /// </summary>
        public short X {
            get
            {
                return (short)Params["X"];
            }
            set
            {
                Params["X"] = value;
            }
        }
        public short Y {
            get
            {
                return (short)Params["Y"];
            }
            set
            {
                Params["Y"] = value;
            }
        }
        public short Z {
            get
            {
                return (short)Params["Z"];
            }
            set
            {
                Params["Z"] = value;
            }
        }
        public byte GameSpecificValue {
            get
            {
                return (byte)Params["GameSpecificValue"];
            }
            set
            {
                Params["GameSpecificValue"] = value;
            }
        }
        public eventMinigamesID GameID {
            get
            {
                return (eventMinigamesID)Params["GameID"];
            }
            set
            {
                // The enum is stored as its byte value so that EncodeData can copy it straight
                // into byte 10; the getter casts it back.
                Params["GameID"] = (byte)value;
            }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();

            // Low byte comes first, so bytes 0x10 and 0x02 give 0x10 + 0x02*256 = 0x0210, or 528.
            this.Params.Add("MapID", Data[1] + (Data[2] * 256));
            this.Params.Add("X", Data[3] + (Data[4] * 256));
            this.Params.Add("Y", Data[5] + (Data[6] * 256));
            this.Params.Add("Z", Data[7] + (Data[8] * 256));
            this.Params.Add("GameSpecificValue", Data[9]);
            this.Params.Add("GameID", Data[10]);
        }
        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            Data[0] = (byte)this.OpCode;
            Data[1] = (byte)(Params["MapID"] & 0xff);
            Data[2] = (byte)(Params["MapID"] >> 8);
            // A negative coordinate still encodes as two bytes. For -2, the low byte is 0xFE, and
            // because >> on a negative int keeps the sign, the high byte is 0xFF, which decodes as
            // 0xFFFE.
            Data[3] = (byte)(Params["X"] & 0xff);
            Data[4] = (byte)(Params["X"] >> 8);
            Data[5] = (byte)(Params["Y"] & 0xff);
            Data[6] = (byte)(Params["Y"] >> 8);
            Data[7] = (byte)(Params["Z"] & 0xff);
            Data[8] = (byte)(Params["Z"] >> 8);
            Data[9] = (byte)Params["GameSpecificValue"];
            Data[10] = (byte)Params["GameID"];
        }

        internal void checkProperties()
        {
            this.CheckProperties();
        }
    }
}
