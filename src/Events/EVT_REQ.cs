/*
 * Starts another entity's script without waiting for it to finish. Byte 1 holds the entity, and
 * byte 2 packs the script index into its low 5 bits and the priority into its top 3 bits.
 * EventType is set to GOSUB so that flow analysis treats the event as a call.
 */
using System;

namespace soldier.Events
{
    public class EVT_REQ : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_REQ pEvent);
        public static DataToStringFunc DataToStringPrototype = (EVT_REQ pEvent) =>
        {
            return String.Format("Call E{0}[S{1}] at priority {2} (NO_WAIT)",
                pEvent.EntityId,
                pEvent.ScriptId,
                pEvent.Priority);
        };

        public EVT_REQ()
        {
            OpCode = eventOpCodes.EVT_REQ;
            Size = 3;

            _properties.Add("Entity");
            _properties.Add("Script");
            _properties.Add("Priority");

            EventType = eventFlowTypes.GOSUB;
        }

        /// <summary>
        /// ID of the entity to launch
        /// </summary>
        public byte EntityId
        {
            get { return (byte)Params["Entity"]; }
            set { Params["Entity"] = value; }
        }

        /// <summary>
        /// ID of the entity's script to launch
        /// </summary>
        public byte ScriptId
        {
            get { return (byte)Params["Script"]; }
            set { Params["Script"] = value; }
        }

        /// <summary>
        /// new priority associated with the new thread
        /// </summary>
        public byte Priority
        {
            get { return (byte)Params["Priority"]; }
            set { Params["Priority"] = value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("Entity", (long)Data[1]);
            // The mask 0x1f gives script indices 0–31, and shifting right by 5 gives priorities
            // 0–7. Example: 0x65 (0110 0101) decodes to script 5 and priority 3.
            Params.Add("Script", (long)(Data[2] & 0x1f));
            Params.Add("Priority", (long)(Data[2] >> 5));
        }

        internal override void EncodeData()
        {
            // Initialize the buffer in which to store event data
            Data = new byte[Size];

            Data[0] = (byte)OpCode;
            Data[1] = EntityId;
            // This reverses the decode: 5 + (3 << 5) = 5 + 96 = 0x65. The round trip holds only
            // while ScriptId is 0–31 and Priority is 0–7; larger values run into the neighbouring
            // bits or past the byte.
            Data[2] = (byte)(ScriptId + (Priority << 5));
        }

        internal void checkProperties()
        {
            CheckProperties();
        }


        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
