/*
 * Models a two-byte event made only of its opcode, written high byte first. It carries no
 * parameters, so DecodeData just clears Params and EncodeData writes the opcode alone.
 */
namespace soldier.Events
{
    public class EVT_SPECIAL_FLITM : FF7EventObject
    {
        public EVT_SPECIAL_FLITM()
        {
            this.OpCode = eventOpCodes.EVT_SPECIAL_FLITM;
            this.Size = 2;
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            this.Data[0] = (byte)(((ushort)this.OpCode) >> 8);
            this.Data[1] = (byte)(((ushort)this.OpCode) & 0xFF);
        }

        #region Functions needed by the Script Engine
        internal void checkProperties()
        {
            this.CheckProperties();
        }
        #endregion
    }
}
