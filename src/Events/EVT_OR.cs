/*
 * Represents a four-byte bitwise-or opcode on EVT_OPEB, printed as an assignment of the
 * destination or-ed with the source.
 */
using System;
using System.Drawing.Design;

namespace soldier.Events
{
    public class EVT_OR : EVT_OPEB
    {
        public delegate string DataToStringFunc(EVT_OR pEvent);
        public EVT_OR() : base()
        {
            this.OpCode = eventOpCodes.EVT_OR;
            this.Size = 4;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }

        /// <summary>
        /// Destination appears on both sides because the result overwrites it; replacing this
        /// static field changes every instance's text.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                return String.Format("{0} = {1} OR {2}", pEvent.DecodeVariable(pEvent.Destination),
                                pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
            }; 
    }
}
