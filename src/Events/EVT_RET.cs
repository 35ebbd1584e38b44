/*
 * Event instruction with opcode EVT_RET that carries no operands, so its encoding is the single
 * opcode byte and decoding only clears Params. It renders as Exit() through a static delegate that
 * callers can replace.
 */
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_RET : FF7EventObject
    {
        public EVT_RET()
        {
            OpCode = eventOpCodes.EVT_RET;
            Size = 1;
        }

        internal override void DecodeData()
        {
            Params.Clear();
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
        }
        public override string ToString()
        {
            return DataToStringPrototype.Invoke(this);
        }
        
        public static DataToStringFunc DataToStringPrototype = delegate (EVT_RET pEvent)
        {
            return "Exit()";
        };
        public delegate string DataToStringFunc(EVT_RET pEvent);
    }
}
