/*
 * Represents a four-byte remainder opcode on EVT_OPEB, printed as a compound "%=" assignment of
 * the decoded destination by the decoded source.
 */
using System;
using System.Drawing.Design;

namespace soldier.Events
{
    public class EVT_MOD : EVT_OPEB
    {
        public delegate string DataToStringFunc(EVT_MOD pEvent);
        public EVT_MOD() : base()
        {
            this.OpCode = eventOpCodes.EVT_MOD;
            this.Size = 4;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }

        /// <summary>
        /// ToString calls this static field, so assigning another delegate changes how every
        /// EVT_MOD prints.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                return String.Format("{0} %= {1}", pEvent.DecodeVariable(pEvent.Destination),
                                pEvent.DecodeVariable(pEvent.Source));
            }; 
    }
}
