/*
 * Wraps a 2-byte event whose single switch byte decides whether the main character may move, read
 * as the inverted boolean EnableMovability.
 */
using System;

namespace soldier.Events
{
    public class EVT_UC : FF7EventObject
    {
        public EVT_UC()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_UC;
            this.Size = 2;

            this._properties.Add("Switch");
        }

        public bool EnableMovability
        {
            // 0 reads as true, and setting true stores 0 and false stores 1, so a zero byte prints
            // as AllowMainCharacterToMove( True ).
            get { return this.Params["Switch"] == 0; }
            set { this.Params["Switch"] = (value ? 0 : (byte)1); }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add("Switch", this.Data[1]);
        }
        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)this.OpCode;
            // Writes the raw switch from Params rather than the property, so any nonzero byte that
            // was read in is kept as it is.
            this.Data[1] = (byte)this.Params["Switch"];
        }

		internal void checkProperties()
		{
			base.CheckProperties();
		}

        public delegate String DataToStringFunc( EVT_UC pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_UC pEvent)
        {

            return String.Format("AllowMainCharacterToMove( {0} )", pEvent.EnableMovability);
        };

        public override String ToString()
        {
            return EVT_UC.DataToStringPrototype(this);
        }
    }
}
