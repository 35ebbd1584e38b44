/*
 * Represents a five-byte bitwise-or opcode on EVT_OPEW, printed like EVT_OR as an assignment of
 * the destination or-ed with the source.
 */
using System;
using System.Drawing.Design;

namespace soldier.Events
{
    public class EVT_OR2 : EVT_OPEW
    {
        public delegate string DataToStringFunc(EVT_OR2 pEvent);
        public EVT_OR2() : base()
        {
            this.OpCode = eventOpCodes.EVT_OR2;
            this.Size = 5;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }

        /// <summary>
        /// Destination appears twice because the or is done in place; ToString uses this static
        /// field, so reassigning it affects all instances.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                return String.Format("{0} = {1} OR {2}", pEvent.DecodeVariable(pEvent.Destination),
                                pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
            }; 
    }
}
