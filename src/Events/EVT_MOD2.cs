/*
 * Reuses the destination and source operands of EVT_OPEW and their coding. It changes only the
 * opcode, the five-byte size and the text, which shows the destination taking its remainder by the
 * source.
 */
namespace soldier.Events
{
    public class EVT_MOD2 : EVT_OPEW
    {
        public delegate string DataToStringFunc( EVT_MOD2 pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate( EVT_MOD2 pEvent )
        {
            return string.Format( "{0} %= {1}", pEvent.DecodeVariable( pEvent.Destination ), pEvent.DecodeVariable( pEvent.Source ) );
        };

        public EVT_MOD2()
            : base()
        {
            OpCode = eventOpCodes.EVT_MOD2;
            this.Size = 5;
        }

        public override string ToString()
        {
            return EVT_MOD2.DataToStringPrototype( this );
        }
    }
}
