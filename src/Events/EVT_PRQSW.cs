using System;

namespace soldier.Events
{
    /// <summary>
    /// Call a party member's script in a priority slot after the current script's one and wait until the script called has started (calling script is paused)
    /// </summary>
    public class EVT_PRQSW : EVT_PREQ
    {
        #region DataToString
        public new delegate String DataToStringFunc(EVT_PRQSW pEvent);

        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return String.Format("Call {0}[{1}] at priority {2} (WAIT_START)", pEvent.PartyMember, pEvent.ScriptId, pEvent.Priority); };
        #endregion

        public EVT_PRQSW()
        {
            OpCode = eventOpCodes.EVT_PRQSW;
            Size = 3;
            EventType = eventFlowTypes.GOSUB;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
