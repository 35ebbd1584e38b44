/*
 * Holds a tutorial-trigger event as 2 bytes: the opcode and a tutorial ID. The ID is stored in
 * Params under "TutorId" and exposed as Tutorial.
 */
namespace soldier.Events
{
    public class EVT_TUTOR : FF7EventObject
    {
        public EVT_TUTOR()
        {
            OpCode = eventOpCodes.EVT_TUTOR;
            Size = 2;

            _properties.Add("TutorId");
        }

        public byte Tutorial
        {
            get { return (byte)Params["TutorId"]; }
            set { Params["TutorId"] = value; }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("TutorId", (long)Data[1]);
        }

        internal override void EncodeData()
        {
            // Initialize the buffer in which to store event data
            Data = new byte[Size];

            Data[0] = (byte)OpCode;
            // Reads through the property, so Params must already contain "TutorId" (from
            // DecodeData or the setter) before encoding.
            Data[1] = Tutorial;
        }

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
}
