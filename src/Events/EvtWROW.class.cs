/*
 * Reads and writes a three-byte event holding an opcode, a window id and a row count, with the two
 * parameter bytes kept in Params under IdWindow and Row.
 */
namespace soldier.Events
{
    public class EVT_WROW : FF7EventObject
    {
        public EVT_WROW()
        { 
            this.OpCode = eventOpCodes.EVT_WROW;
            this.Size = 3;
            this._properties.Add("IdWindow");
            this._properties.Add("Row");
        }

        public byte IdWindow
        {
            get { return (byte)this.Params["IdWindow"]; }
            set { this.Params["IdWindow"] = (long)value; }
        }

        /// <summary>
        /// NbRow is backed by the Row key, which DecodeData fills from byte 2.
        /// </summary>
        public byte NbRow
        {
            get { return (byte)this.Params["Row"]; }
            set { this.Params["Row"] = (long)value; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add("IdWindow", (long)Data[1]);
            this.Params.Add("Row", (long)Data[2]);
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)((int)this.OpCode);
            // Writes straight into the fixed-size array, so both Params keys must be set before
            // encoding.
            this.Data[1] = this.IdWindow;
            this.Data[2] = this.NbRow;
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
