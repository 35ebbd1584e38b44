/*
 * Represents the decrement opcode as a three-byte event on EVT_OPE2B, whose text is the inherited
 * decoded Destination followed by "--".
 */
using System;
using System.Drawing.Design;

namespace soldier.Events
{
    public class EVT_DEC : EVT_OPE2B
    {
        public delegate string DataToStringFunc(EVT_DEC pEvent);
        public EVT_DEC()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_DEC;
            this.Size = 3;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this); 
        }

        /// <summary>
        /// ToString goes through this static field, so assigning a new delegate changes the text of
        /// every EVT_DEC at once.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                return String.Format("{0}--",
                                pEvent.DecodeVariable(pEvent.Destination));
            }; 
    }
}
