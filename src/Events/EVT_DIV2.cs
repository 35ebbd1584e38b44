/*
 * Represents a five-byte divide opcode on EVT_OPEW, printed as an in-place division of the decoded
 * destination by the decoded source.
 */
using System;
using System.Drawing.Design;

namespace soldier.Events
{
    public class EVT_DIV2 : EVT_OPEW
    {
        public delegate string DataToStringFunc(EVT_DIV2 pEvent);
        public EVT_DIV2() : base()
        {
            this.OpCode = eventOpCodes.EVT_DIV2;
            this.Size = 5;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this); 
        }

        /// <summary>
        /// Destination is formatted twice because the result overwrites it; ToString reads this
        /// static field, so replacing it affects all instances.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                return String.Format("{0} = {1} / {2}", pEvent.DecodeVariable(pEvent.Destination),
                                pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
            }; 
    }
}
