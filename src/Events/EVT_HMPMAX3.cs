/*
 * Event instruction with opcode EVT_HMPMAX3 that has no operands: its encoding is the single
 * opcode byte, so decoding only clears Params.
 */
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_HMPMAX3 : FF7EventObject
    {
        public EVT_HMPMAX3()
        {
            OpCode = eventOpCodes.EVT_HMPMAX3;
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
    }
}
