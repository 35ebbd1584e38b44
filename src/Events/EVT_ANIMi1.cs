/*
 * Defines a three-byte animation event on FF7EventAnim1 by setting its opcode and size. Its text
 * comes from a replaceable static delegate, which passes a template with slots for the animation
 * and the speed.
 */
namespace soldier.Events
{
    public class EVT_ANIMi1 : FF7EventAnim1
    {
        public delegate string DataToStringFunc( EVT_ANIMi1 pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate( EVT_ANIMi1 pEvent )
        {
            return pEvent.dataToString( "Play animation {0} at speed {1} (STAY)" );
        };

        public EVT_ANIMi1() : base()
        {
            OpCode = eventOpCodes.EVT_ANIMi1;
            this.Size = 3;
        }

        public override string ToString()
        {
            return EVT_ANIMi1.DataToStringPrototype( this );
        }
    }
}
