/*
 * Represents a six-byte party-setting event with three slots, each a bank plus a one-byte value. A
 * bank of NONE makes the value a literal character id, while any other bank makes it a variable
 * reference. DecodeData unpacks the nibble-packed banks and the value operands into Params, and
 * the three StrVariables properties pair them up. EncodeData packs them back, and ToString renders
 * each slot by enum name or through DecodeVariable.
 */
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    /// <summary>
    /// Set party members
    /// </summary>
    public class EVT_SPTYE : FF7EventObject
    {
        #region Prototypes

        public delegate string DataToStringFunc(EVT_SPTYE pEvent);
        /// <summary>
        /// Function used by the ToString() method
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = pEvent =>
        {
            // With a NONE bank, the address is the character id itself and prints by its
            // eventPartyCharactersID name; with any other bank, DecodeVariable renders the
            // variable reference.
            string sFirst = pEvent.FirstCharacter.bank == eventBanks.NONE ? ((eventPartyCharactersID)pEvent.FirstCharacter.address).ToString() : pEvent.DecodeVariable(pEvent.FirstCharacter);
            string sSecond = pEvent.SecondCharacter.bank == eventBanks.NONE ? ((eventPartyCharactersID)pEvent.SecondCharacter.address).ToString() : pEvent.DecodeVariable(pEvent.SecondCharacter);
            string sThird = pEvent.ThirdCharacter.bank == eventBanks.NONE ? ((eventPartyCharactersID)pEvent.ThirdCharacter.address).ToString() : pEvent.DecodeVariable(pEvent.ThirdCharacter);

            return string.Format("Set party with {0}, {1}, {2}", sFirst, sSecond, sThird);
        };
        #endregion
        public EVT_SPTYE()
        {
            this.OpCode = eventOpCodes.EVT_SPTYE;
            this.Size = 6;

            _properties.Add("Bank1");
            _properties.Add("Bank2");
            _properties.Add("Bank3");
            _properties.Add("Value1");
            _properties.Add("Value2");
            _properties.Add("Value3");
        }

        /// <summary>
        /// Each read builds a new StrVariables from Params, so changing the returned value's fields
        /// writes nothing back. Only the setter updates Params.
        /// </summary>
        public StrVariables FirstCharacter
        {
            get
            {
                return new StrVariables((eventBanks)Params["Bank1"], Params["Value1"]);
            }
            set
            {
                Params["Bank1"] = (ushort)value.bank;
                Params["Value1"] = (ushort)value.address;
            }

        }
        public StrVariables SecondCharacter
        {
            get
            {
                return new StrVariables((eventBanks)Params["Bank2"], Params["Value2"]);
            }
            set
            {
                Params["Bank2"] = (ushort)value.bank;
                Params["Value2"] = (ushort)value.address;
            }

        }
        public StrVariables ThirdCharacter
        {
            get
            {
                return new StrVariables((eventBanks)Params["Bank3"], Params["Value3"]);
            }
            set
            {
                Params["Bank3"] = (ushort)value.bank;
                Params["Value3"] = (ushort)value.address;
            }

        }

        internal override void DecodeData()
        {
            this.Params.Clear();

            // Banks are packed as nibbles: byte 1 holds slot 1 (high) and slot 2 (low), and byte 2
            // holds slot 3 in its high nibble, with its low nibble never read. The three values
            // follow at bytes 3–5.
            this.Params.Add("Bank1", Data[1] >> 4);
            this.Params.Add("Bank2", Data[1] & 0xf);
            this.Params.Add("Bank3", Data[2] >> 4);
            this.Params.Add("Value1", DecodeOper(this.Data, 3, zlen.Z_BYTE));
            this.Params.Add("Value2", DecodeOper(this.Data, 4, zlen.Z_BYTE));
            this.Params.Add("Value3", DecodeOper(this.Data, 5, zlen.Z_BYTE));
        }
        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            // This local list shadows the Data property. The bytes are built here, and the final
            // assignment replaces the array allocated above, so the result is three header bytes
            // plus whatever EncodeOper returns for the three values.
            List<byte> Data = new List<byte>();
            Data.Add((byte)this.OpCode);
            // Banks 2, 1 and 3 pack as (2<<4)+1 = 0x21 in byte 1 and 3<<4 = 0x30 in byte 2. Each
            // bank must lie in 0–15 to decode back the same.
            Data.Add((byte)(((int)this.FirstCharacter.bank << 4) + (int)this.SecondCharacter.bank));
            Data.Add((byte)((int)this.ThirdCharacter.bank << 4));
            Data.AddRange(EncodeOper(this.FirstCharacter.address, zlen.Z_BYTE));
            Data.AddRange(EncodeOper(this.SecondCharacter.address, zlen.Z_BYTE));
            Data.AddRange(EncodeOper(this.ThirdCharacter.address, zlen.Z_BYTE));
            this.Data = Data.ToArray();
        }

        internal void checkProperties()
        {
            this.CheckProperties();
        }
        public override string ToString()
        {
            return DataToStringPrototype(this);
        }

    }
}
