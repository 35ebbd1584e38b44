/*
 * Event instruction with opcode EVT_DEC2 that renders as a decrement of its destination. The
 * 3-byte size matches EVT_OPE2B's layout of opcode, bank byte and one operand byte.
 */
using System;
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_DEC2 : EVT_OPE2B
    {
        public EVT_DEC2()
        {
            OpCode = eventOpCodes.EVT_DEC2;
            Size = 3;
        }

        public override string ToString()
        {
            return DataToStringPrototype.Invoke(this);
        }

        public static DataToStringFunc DataToStringPrototype = delegate (EVT_DEC2 pEvent) 
        {
            return String.Format("{0}--", pEvent.DecodeVariable(pEvent.Destination));
        };
        public delegate string DataToStringFunc(EVT_DEC2 pEvent);
    }
}
