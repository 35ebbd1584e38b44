/*
 * Defines a one-byte, operand-free event that plays a movie; its text is the fixed string from the
 * replaceable static DataToStringPrototype delegate.
 */
namespace soldier.Events
{
	public class EVT_MOVIE : FF7EventObject
    {
		public delegate string DataToStringFunc(EVT_MOVIE pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_MOVIE pEvent) => "PlayMovie()";

        public EVT_MOVIE() : base()
        {
            this.OpCode = eventOpCodes.EVT_MOVIE;
            this.Size = 1;
        }

        internal override void DecodeData()
        {
            // With no operands, decoding only empties Params and encoding writes the opcode byte
            // alone.
            this.Params.Clear();
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[ 0 ] = (byte)this.OpCode;
        }

        public override string ToString()
		{
            return DataToStringPrototype( this );
		}
	}
}
