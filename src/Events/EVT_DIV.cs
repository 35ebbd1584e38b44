/*
 * Event instruction with opcode EVT_DIV, 4 bytes long, rendered as the destination divided by the
 * source and stored back in the destination, through a static delegate that callers can replace.
 */
using System;
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_DIV:EVT_OPEB
    {
        public EVT_DIV()
        {
            OpCode = eventOpCodes.EVT_DIV;
            Size = 4;
        }

        public override string ToString()
        {
            return DataToStringPrototype.Invoke(this);
        }

        public static DataToStringFunc DataToStringPrototype = delegate(EVT_DIV pEvent)
            {
                return String.Format("{0} = {1} / {2}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
            };
        public delegate string DataToStringFunc(EVT_DIV pEvent);
    }
}
