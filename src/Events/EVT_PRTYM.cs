/*
 * Represents a 2-byte event that holds one party character id in byte 1, shown as RemoveFromParty(
 * character ) through a replaceable static formatter.
 */
using System;

namespace soldier.Events
{
    public class EVT_PRTYM : FF7EventObject
    {
        public EVT_PRTYM()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_PRTYM;
            this.Size = 2;

            this._properties.Add("Character");
        }

        public eventPartyCharactersID CharacterID
        {
            // The raw byte is cast straight to eventPartyCharactersID, so a byte with no named
            // member still round-trips and prints as its number.
            get { return (eventPartyCharactersID)this.Params["Character"]; }
            set { this.Params["Character"] = (byte)value; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add("Character", this.Data[1]);
        }
        internal override void EncodeData()
        {
            // Encoding writes the opcode and then the character byte into a fresh array, the exact
            // inverse of DecodeData.
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)this.OpCode;
            this.Data[1] = (byte)this.CharacterID;
        }

		internal void checkProperties()
		{
			base.CheckProperties();
		}

        public delegate String DataToStringFunc( EVT_PRTYM pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_PRTYM pEvent)
        {

            return String.Format("RemoveFromParty( {0} )", pEvent.CharacterID);
        };

        public override String ToString()
        {
            return EVT_PRTYM.DataToStringPrototype(this);
        }
    }
}
