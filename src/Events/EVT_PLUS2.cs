/*
 * Represents a five-byte addition opcode on EVT_OPEW, printed as a "+=" assignment of the decoded
 * source into the decoded destination.
 */
using System;
using System.Drawing.Design;

namespace soldier.Events
{
    public class EVT_PLUS2 : EVT_OPEW
    {
        public delegate string DataToStringFunc(EVT_PLUS2 pEvent);
        public EVT_PLUS2() : base()
        {
            this.OpCode = eventOpCodes.EVT_PLUS2;
            this.Size = 5;
        }

        /// <summary>
        /// Gives the same text as the delegate below, but ToString does not call it, so changing
        /// only this method leaves ToString unchanged.
        /// </summary>
        protected override string DataToString()
        {
            return String.Format("{0} += {1}",
                                DecodeVariable(Destination), DecodeVariable(Source));
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }

        /// <summary>
        /// ToString uses this static field, so a new delegate here changes how every EVT_PLUS2
        /// prints.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                return String.Format("{0} += {1}",
                                pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
            }; 

    }
}
