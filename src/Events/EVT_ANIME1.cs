/*
 * Defines the three-byte animation event on top of FF7EventAnim1 and sets only its opcode and
 * size. Its text comes from a static delegate that can be replaced and that fills the
 * play-animation template through dataToString.
 */
namespace soldier.Events
{
    public class EVT_ANIME1 : FF7EventAnim1
    {
        public EVT_ANIME1()
        {
            this.OpCode = eventOpCodes.EVT_ANIME1;
            this.Size = 3;
        }

        #region ToString Methods

        //LITERAL	Play animation {0} at speed {1} (RETURN-WAIT)
        public delegate string DataToStringFunc(EVT_ANIME1 pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_ANIME1 pEvent)
        {
            return (pEvent.dataToString("Play animation {0} at speed {1} (RETURN-WAIT)"));
        };
        #endregion

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
