/*
 * Represents a four-byte event carrying three character ids, one byte each after the opcode.
 * DecodeData copies bytes 1–3 into Params, the three properties cast them to and from
 * eventPartyCharactersID, and EncodeData writes them back in that order. ToString formats them
 * through a replaceable static delegate.
 */
using System;

namespace soldier.Events
{
    /// <summary>
    /// Event replacing the current party members by up to 3.
    /// </summary>
    public class EVT_PRTYE : FF7EventObject
    {
        #region Prototypes

        /// <summary>
        /// The formatter lives in a public static field, so reassigning it changes ToString for
        /// every EVT_PRTYE. By default it prints each id by its enum name.
        /// </summary>
        public delegate string DataToStringFunc(EVT_PRTYE pEvent);
        /// <summary>
        /// Function used by the ToString() method
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = pEvent =>
        {
            return String.Format("ChangePartyTo( {0}, {1}, {2} )", pEvent.FirstCharacter, pEvent.SecondCharacter, pEvent.ThirdCharacter);
        };
        #endregion

        public EVT_PRTYE()
        {
            this.OpCode = eventOpCodes.EVT_PRTYE;
            this.Size = 4;

            _properties.Add("Character1");
            _properties.Add("Character2");
            _properties.Add("Character3");
        }

        public eventPartyCharactersID FirstCharacter
        {
            get
            {
                return (eventPartyCharactersID)Params["Character1"];
            }
            set
            {
                // The id is stored as a byte to match the single-byte slot EncodeData writes for
                // it; only values 0–255 survive the cast.
                Params["Character1"] = (byte)value;
            }
        }
        public eventPartyCharactersID SecondCharacter
        {
            get
            {
                return (eventPartyCharactersID)Params["Character2"];
            }
            set
            {
                Params["Character2"] = (byte)value;
            }
        }
        public eventPartyCharactersID ThirdCharacter
        {
            get
            {
                return (eventPartyCharactersID)Params["Character3"];
            }
            set
            {
                Params["Character3"] = (byte)value;
            }
        }

        internal override void DecodeData()
        {
            // Clearing first means a repeated decode starts from an empty Params instead of adding
            // keys that are already present.
            this.Params.Clear();

            this.Params.Add("Character1", Data[1]);
            this.Params.Add("Character2", Data[2]);
            this.Params.Add("Character3", Data[3]);
            
        }
        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            Data[0] = (byte)this.OpCode;
            // These values come through the properties, so each byte is the enum cast back to its
            // numeric value.
            Data[1] = (byte)this.FirstCharacter;
            Data[2] = (byte)this.SecondCharacter;
            Data[3] = (byte)this.ThirdCharacter;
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
