/*
 * Event instruction with opcode EVT_BITXOR, 4 bytes long, whose Destination and Source come from
 * EVT_OPEB. ToString runs the replaceable static DataToStringPrototype delegate.
 */
using System;
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_BITXOR : EVT_OPEB
    {
        public EVT_BITXOR()
        {
            OpCode = eventOpCodes.EVT_BITXOR;
            Size = 4;
        }

        public override string ToString()
        {
            return DataToStringPrototype.Invoke(this);
        }

        public static DataToStringFunc DataToStringPrototype = delegate (EVT_BITXOR pEvent) 
        {
            // Destination and Source are each decoded twice, once for each side of the rendered
            // assignment.
            return String.Format(
                "{0}[{1}] = !{2}[{3}]", 
                pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source),
                pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
        };
        public delegate string DataToStringFunc(EVT_BITXOR pEvent);
    }
}
