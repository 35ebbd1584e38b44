/*
 * Defines a 5-byte subtraction event that takes its fields from EVT_OPEW and prints destination -=
 * source, rendering both operands through DecodeVariable.
 */
using System;

namespace soldier.Events
{
    public class EVT_MINUS2 : EVT_OPEW
    {
        public EVT_MINUS2()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_MINUS2;
            this.Size = 5;
        }

        public delegate String DataToStringFunc( EVT_MINUS2 pEvent );
        /// <summary>
        /// Public static, so reassigning it changes the text of every EVT_MINUS2.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_MINUS2 pEvent)
        {

            return String.Format("{0} -= {1}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
        };

        public override String ToString()
        {
            return EVT_MINUS2.DataToStringPrototype(this);
        }
    }
}
