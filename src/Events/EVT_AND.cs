/*
 * Models one 4-byte event-script opcode on the EVT_OPEB base and renders it as text through a
 * static formatter that callers can replace.
 */
using System;

namespace soldier.Events
{
    public class EVT_AND : EVT_OPEB
    {
        public EVT_AND()
        {
            OpCode = eventOpCodes.EVT_AND;
            Size = 4;
        }

        public delegate string DataToStringFunc(EVT_AND pEvent);
        public static DataToStringFunc DataToStringPrototype =
            delegate(EVT_AND pEvent)
            {
                // Destination is decoded twice because it is both the target and the left operand
                // of the AND.
                return String.Format("{0} = {1} AND {2}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
            };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
