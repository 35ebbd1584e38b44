/*
 * Describes a 3-byte looping animation event whose decoding and encoding come from the
 * FF7EventAnim1 base class. This class only sets the opcode and size and supplies a text format
 * that the base dataToString fills in.
 */
namespace soldier.Events
{
    public class EVT_DFANM : FF7EventAnim1
    {
        public delegate string DataToStringFunc(EVT_DFANM pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_DFANM pEvent) =>
        {
            // The two placeholders receive the animation and the speed, as filled in by the
            // inherited dataToString.
            return pEvent.dataToString("Play animation {0} at speed {1} (LOOP)");
        };

        public EVT_DFANM()
        {
            OpCode = eventOpCodes.EVT_DFANM;
            Size = 0x3;
        }


        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
