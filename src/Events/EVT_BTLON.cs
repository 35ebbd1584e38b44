/*
 * Reads and writes a 2-byte event whose second byte is a switch for random battles, exposed as the
 * inverted boolean ActivateBattles and printed as ActivateRandomEncounters( True|False ).
 */
using System;

namespace soldier.Events
{
    public class EVT_BTLON : FF7EventObject
    {
        public EVT_BTLON()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_BTLON;
            this.Size = 2;

            this._properties.Add("BattleSwitch");
        }

        public bool ActivateBattles
        {
            // A stored 0 means battles are on. Setting true writes 0 and false writes 1, so a
            // decoded byte of 1 or any other nonzero value reads as false.
            get { return this.Params["BattleSwitch"] == 0; }
            set { this.Params["BattleSwitch"] = (value ? 0 : (byte)1); }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add("BattleSwitch", this.Data[1]);
        }
        internal override void EncodeData()
        {
            // Rebuilds the buffer from scratch: byte 0 is the opcode and byte 1 the raw switch.
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)this.OpCode;
            this.Data[1] = (byte)this.Params["BattleSwitch"];
        }

		internal void checkProperties()
		{
			base.CheckProperties();
		}

        public delegate String DataToStringFunc( EVT_BTLON pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_BTLON pEvent)
        {

            return String.Format("ActivateRandomEncounters( {0} )", pEvent.ActivateBattles);
        };

        public override String ToString()
        {
            return EVT_BTLON.DataToStringPrototype(this);
        }
    }

}
