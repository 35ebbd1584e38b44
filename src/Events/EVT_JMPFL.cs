/*
 * Defines a 3-byte forward jump whose decoding, encoding, checks and text are all passed to
 * FF7EventJMP, with the flag pair (true, false) that selects this variant.
 */
using System;

namespace soldier.Events
{
    public class EVT_JMPFL : FF7EventJMP
    {
        public EVT_JMPFL()
            : base(eventOpCodes.EVT_JMPFL, 3)
        {
        }

		internal override void DecodeData()
		{
			this.decodeData(true, false);
		}

        internal override void EncodeData()
        {
            this.encodeData(true, false);
        }

		internal void checkProperties()
		{
			this.checkProperties(true, false);
		}

        public delegate String DataToStringFunc( EVT_JMPFL pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_JMPFL pEvent)
        {

            // Forwards to the base DataToString, so the text matches the other FF7EventJMP jumps
            // unless this delegate is replaced.
            return pEvent.DataToString();
        };

        public override String ToString()
        {
            return EVT_JMPFL.DataToStringPrototype(this);
        }
    }
}
