/*
 * Models a five-byte sound event with two bank/value operands, a sound id and a direction. Both
 * banks share byte 1 as four-bit halves. The sound value is a word at bytes 2–3 and the direction
 * value is a single byte at 4. The text form shows both values through DecodeVariable.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_SOUND : FF7EventObject
    {
        public EVT_SOUND()
        {
            this.OpCode = eventOpCodes.EVT_SOUND;
            this.Size = 5;

            _properties.Add("BankS");
            _properties.Add("BankD");
            _properties.Add("ValueS");
            _properties.Add("ValueD");
        }

        public StrVariables SoundID
        {
            get { return (new StrVariables((eventBanks)Params["BankS"], Params["ValueS"])); }
            set
            {
                Params["BankS"] = (byte)value.bank;
                Params["ValueS"] = (ushort)value.address;
            }
        }

        public StrVariables Direction
        {
            get { return (new StrVariables((eventBanks)Params["BankD"], Params["ValueD"])); }
            set
            {
                Params["BankD"] = (byte)value.bank;
                Params["ValueD"] = (ushort)value.address;
            }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();

            // The high nibble holds the sound bank and the low nibble the direction bank. For
            // example, 0x12 gives BankS 1 and BankD 2.
            this.Params.Add("BankS", this.Data[1] >> 4);
            this.Params.Add("BankD", this.Data[1] & 0x0F);

            this.Params.Add("ValueS", this.DecodeOper(this.Data, 2, zlen.Z_WORD));
            this.Params.Add("ValueD", this.DecodeOper(this.Data, 4, zlen.Z_BYTE));
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            List<byte> NewFlow = new List<byte>();

            NewFlow.Add((byte)this.OpCode);
            // Repacks the banks into one byte by shifting the sound bank into the high nibble and
            // adding the direction bank. Each bank must stay within 0–15 to keep the two halves
            // apart.
            NewFlow.Add((byte)(((byte)this.SoundID.bank << 4) + (byte)this.Direction.bank));
            // Writes the word before the byte, matching the offsets DecodeData reads.
            NewFlow.AddRange(this.EncodeOper(this.SoundID.address, zlen.Z_WORD));
            NewFlow.AddRange(this.EncodeOper(this.Direction.address, zlen.Z_BYTE));

            this.Data = NewFlow.ToArray();
        }

        #region ToString Methods

        //LITERAL	PlaySound( 20, Direction=575 )
        public delegate string DataToStringFunc(EVT_SOUND pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_SOUND pEvent)
        {
            return (string.Format("PlaySound( {0}, Direction={1} )", pEvent.DecodeVariable(pEvent.SoundID), pEvent.DecodeVariable(pEvent.Direction)));
        };
        #endregion

        #region Functions needed by the Script Engine
        internal void checkProperties()
        {
            this.CheckProperties();
        }
        #endregion

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
