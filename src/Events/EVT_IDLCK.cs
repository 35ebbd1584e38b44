/*
 * Encodes a 4-byte event that holds a 16-bit triangle index and an inverted on/off switch, shown
 * as MakeSolidTriangle( triangle, enabled ).
 */
using System;

namespace soldier.Events
{
    public class EVT_IDLCK : FF7EventObject
    {
        public EVT_IDLCK()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_IDLCK;
            this.Size = 4;

            this._properties.Add("Triangle");
            this._properties.Add("Switch");
        }

        public UInt16 Triangle
        {
            get { return (UInt16)this.Params["Triangle"]; }
            set { this.Params["Triangle"] = value; }
        }
        public bool EnableMovability
        {
            // A stored 0 reads as true; setting true writes 0 and false writes 1.
            get { return this.Params["Switch"] == 0; }
            set { this.Params["Switch"] = (value ? 0 : (byte)1); }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // Little-endian word: byte 1 is the low half and byte 2 the high, so bytes 0x34, 0x12
            // give triangle 0x1234.
            this.Params.Add("Triangle", (UInt16)((this.Data[2] << 8) + this.Data[1]));
            this.Params.Add("Switch", this.Data[3]);
        }
        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)this.OpCode;
            // Splits Triangle back into its low byte and then its high byte, mirroring DecodeData,
            // so a decode and encode round trip reproduces bytes 1 and 2.
            this.Data[1] = (byte)(this.Triangle & 0xFF);
            this.Data[2] = (byte)(this.Triangle >> 8);
            this.Data[3] = (byte)this.Params["Switch"];
        }

		internal void checkProperties()
		{
			base.CheckProperties();
		}

        public delegate String DataToStringFunc( EVT_IDLCK pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_IDLCK pEvent)
        {

            return String.Format("MakeSolidTriangle( {0}, {1} )", pEvent.Triangle, pEvent.EnableMovability);
        };

        public override String ToString()
        {
            return EVT_IDLCK.DataToStringPrototype(this);
        }
    }
}
