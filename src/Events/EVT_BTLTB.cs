/*
 * Wraps a 2-byte event that carries one table id byte, decoded from byte 1 into Params and written
 * back after the opcode; it has no text formatter of its own.
 */
namespace soldier.Events
{
    public class EVT_BTLTB : FF7EventObject
    {
        public EVT_BTLTB()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_BTLTB;
            this.Size = 2;

            this._properties.Add("TableId");
        }

        public byte TableId
        {
            get { return (byte)this.Params["TableId"]; }
            set { this.Params["TableId"] = value; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add("TableId", this.Data[1]);
        }
        internal override void EncodeData()
        {
            // A fresh buffer of Size bytes replaces any previous Data, so stale bytes never
            // survive a re-encode.
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)this.OpCode;
            this.Data[1] = (byte)this.TableId;
        }

		internal void checkProperties()
		{
			base.CheckProperties();
		}
    }
}
