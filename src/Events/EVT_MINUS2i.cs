/*
 * Defines a 5-byte subtraction event on EVT_OPEW whose text form, destination -= source, is
 * identical to EVT_MINUS2's; only the opcode tells the two apart.
 */
using System;

namespace soldier.Events
{
    public class EVT_MINUS2i : EVT_OPEW
    {
        public EVT_MINUS2i()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_MINUS2i;
            this.Size = 5;
        }

        public delegate String DataToStringFunc( EVT_MINUS2i pEvent );
        /// <summary>
        /// Replaceable at run time; ToString always calls through it.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_MINUS2i pEvent)
        {

            return String.Format("{0} -= {1}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
        };

        public override String ToString()
        {
            return EVT_MINUS2i.DataToStringPrototype(this);
        }
    }
}
