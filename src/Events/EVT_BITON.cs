/*
 * Event instruction with opcode EVT_BITON and a 4-byte encoding. Its text form comes from a public
 * static delegate, so replacing DataToStringPrototype changes how every instance renders.
 */
using System;
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_BITON : EVT_OPEB
    {
        public EVT_BITON()
        {
            OpCode = eventOpCodes.EVT_BITON;
            Size = 4;
        }
        public override string ToString()
        {
            return DataToStringPrototype.Invoke(this);
        }
        
        public static DataToStringFunc DataToStringPrototype = delegate (EVT_BITON pEvent) 
        {
            return String.Format("{0}[{1}] = 1", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source));
        };
        public delegate string DataToStringFunc(EVT_BITON pEvent);
    }
}
