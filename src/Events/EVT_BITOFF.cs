/*
 * Models a 4-byte event that takes its decoding from EVT_OPEB and only adds its own opcode and
 * text form, printing destination[source] = 0.
 */
using System;

namespace soldier.Events
{
    public class EVT_BITOFF : EVT_OPEB
    {
        public EVT_BITOFF()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_BITOFF;
            this.Size = 4;
        }

        public delegate String DataToStringFunc( EVT_BITOFF pEvent );
        /// <summary>
        /// Public static, so assigning another delegate changes how the ToString of every instance
        /// renders.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_BITOFF pEvent)
        {

            return String.Format("{0}[{1}] = 0", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
        };

        public override String ToString()
        {
            return EVT_BITOFF.DataToStringPrototype(this);
        }
    }
}
