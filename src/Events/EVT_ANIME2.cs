/*
 * Defines a 3-byte animation opcode whose text comes from the FF7EventAnim1 base's dataToString,
 * passed through a static formatter that callers may swap.
 */
namespace soldier.Events
{
    public class EVT_ANIME2 : FF7EventAnim1
    {
        public EVT_ANIME2()
        {
            OpCode = eventOpCodes.EVT_ANIME2;
            Size = 3;
        }

        public delegate string DataToStringFunc(EVT_ANIME2 pEvent);
        public static DataToStringFunc DataToStringPrototype =
            delegate(EVT_ANIME2 pEvent)
            {
                return pEvent.dataToString("Play animation {0} at speed {1} (RETURN)"); 
            };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
