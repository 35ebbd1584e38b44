/*
 * Represents a conditional branch that tests whether a character is in the party. Byte 1 holds the
 * character, and byte 2 holds a forward jump distance that DecodeData turns into a target event.
 * DecodeFlow then looks at the event just before that target; if it is a forward jump, it is
 * marked as this condition's ELSE branch. EncodeData recomputes the distance from the current jump
 * target, so the flow links must already be resolved before encoding.
 */
using System;

namespace soldier.Events
{
    public class EVT_IFPRTYQ : FF7EventObjectFlow
    {
        public delegate string DataToStringFunc(EVT_IFPRTYQ pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_IFPRTYQ pEvent) =>
        {
            return String.Format("If IsPartyMember( {0} )", pEvent.CharacterID);
        };

        public EVT_IFPRTYQ()
        {
            OpCode = eventOpCodes.EVT_IFPRTYQ;
            Size = 3;
            _properties.Add("Character");

            // Marks the event as the head of a block, so later events can be nested under it as
            // the IF body.
            IsParent = true;
            EventType = eventFlowTypes.IF;
        }

        public eventPartyCharactersID CharacterID
        {
            get { return (eventPartyCharactersID)Params["Character"]; }
            set { Params["Character"] = (byte)value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("Character", (long)Data[1]);

            ushort offset = Data[2];
            // Example: Data[2] = 0x10 gives a search offset of 0x12, measured from this event's
            // start.
            offset += 2; // skip the EVT_IFPRTYQ opcode in the calculation
            SearchTargetEvent(offset);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            Data[1] = (byte)CharacterID;
            var relativeOffset = CalculateJump();
            // When CalculateJump returns zero or less, byte 2 stays 0 from the fresh array. Only
            // the low byte of the distance is kept, so distances above 255 wrap.
            if (relativeOffset > 0)
            {
                Data[2] = (byte)(relativeOffset & 0xff);
            }
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        internal override void DecodeFlow()
        {
            // The event just before the jump target ends the IF body. With no target, the script's
            // last event is used instead.
            FF7EventObject lastEvent;
            if (Jump != null)
            {
                lastEvent = CurrentScript[CurrentScript.IndexOf(Jump) - 1];
            }
            else lastEvent = CurrentScript[CurrentScript.Count - 1];
            // A trailing forward jump skips over the alternative block, so it is reclassified as
            // the ELSE belonging to this IF through FlowMasterId.
            if (lastEvent.OpCode == eventOpCodes.EVT_JMPF || lastEvent.OpCode == eventOpCodes.EVT_JMPFL)
            {
                lastEvent.EventType = eventFlowTypes.ELSE;
                lastEvent.IsParent = true;
                lastEvent.FlowMasterId = Id;
            }
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
