/*
 * Wraps a 3-byte event that holds a switch in byte 1 and a character id in byte 2, exposed as
 * IsAvailable and Character, with no text formatter of its own.
 */
namespace soldier.Events
{
    public class EVT_MMBud : FF7EventObject
    {
        public EVT_MMBud()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_MMBud;
            this.Size = 3;

            this._properties.Add("Character");
            this._properties.Add("Switch");
        }
        
        public eventPartyCharactersID Character {
            get { return (eventPartyCharactersID)this.Params["Character"]; }
            set { this.Params["Character"] = (byte)value; }
        }
        public bool IsAvailable
        {
            // Unlike the inverted switches in the other events, 1 means true here; any other
            // stored value reads as false.
            get { return this.Params["Switch"] == 1; }
            set { this.Params["Switch"] = (byte)(value ? 1 : 0); }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // Byte order is switch then character, the reverse of the order the property names
            // were registered in.
            this.Params.Add("Switch", this.Data[1]);
            this.Params.Add("Character", this.Data[2]);
        }
        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)this.OpCode;
            this.Data[1] = (byte)this.Params["Switch"];
            this.Data[2] = (byte)this.Character;
        }

		internal void checkProperties()
		{
			base.CheckProperties();
		}
    }
}
