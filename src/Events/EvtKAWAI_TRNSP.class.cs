/*
 * Reads and writes the transparency switch event. It is a four-byte record holding a split opcode,
 * the record size and one switch byte, which EnableTransparency maps to a bool.
 */
using System;

namespace soldier.Events
{
    public class EVT_KAWAI_TRNSP : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_KAWAI_TRNSP pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_KAWAI_TRNSP pEvent)
        {
            return String.Format("EnableTransparency( {0} )", pEvent.EnableTransparency);
        };
        
        public EVT_KAWAI_TRNSP()
        {
            OpCode = eventOpCodes.EVT_KAWAI_TRNSP;
            Size = 4;
            _properties.Add("Switch");
        }

        public bool EnableTransparency
        {
            // Only a stored 1 reads as true; any other value, such as 2, reads as false.
            get { return Params["Switch"] == 1; }
            set { Params["Switch"] = value == true ? 1 : 0; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("Switch", Data[3]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            // Writes the opcode's high byte first, then the size, then the opcode's low byte.
            // DecodeData reads back only byte 3.
            Data[0] = (byte)((int)OpCode >> 8);
            Data[1] = (byte)Size;
            Data[2] = (byte)((int)OpCode & 255);
            Data[3] = (byte)Params["Switch"];
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
