/*
 * Defines a one-byte event made of its opcode alone, with no parameters to decode or encode. Its
 * text is a fixed wait call produced by a replaceable static delegate.
 */
namespace soldier.Events
{
    public class EVT_OFSTW : FF7EventObject
    {
        public delegate string DataToStringFunc( EVT_OFSTW pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate( EVT_OFSTW pEvent )
        {
            return string.Format( "WaitFinishingMove()" );
        };

        public EVT_OFSTW() : base()
        {
            OpCode = eventOpCodes.EVT_OFSTW;
            this.Size = 1;
        }

        public override string ToString()
        {
            return EVT_OFSTW.DataToStringPrototype( this );
        }
    }
}
