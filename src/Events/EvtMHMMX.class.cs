/*
 * Handles a parameterless one-byte event: DecodeData empties Params, and EncodeData emits the
 * opcode alone.
 */
namespace soldier.Events
{
    public class EVT_MHMMX : FF7EventObject
    {
        public EVT_MHMMX()
        {
            this.OpCode = eventOpCodes.EVT_MHMMX;
            this.Size = 1;
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)((int)this.OpCode);
        }
    }
}
