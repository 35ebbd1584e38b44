/*
 * Defines a five-byte animation-play event whose operands and byte layout come from FF7EventAnim2;
 * ToString runs the replaceable static DataToStringPrototype delegate, which labels the play STAY.
 */
namespace soldier.Events
{
	public class EVT_CANMi1 : FF7EventAnim2
    {
		public delegate string DataToStringFunc(EVT_CANMi1 pEvent);
		public static DataToStringFunc DataToStringPrototype = (EVT_CANMi1 pEvent) => pEvent.dataToString("Play frames {0}-{1} of animation {2} at speed {3} (STAY)");

		public EVT_CANMi1() : base()
        {
            this.OpCode = eventOpCodes.EVT_CANMi1;
            this.Size = 5;
		}

		public override string ToString()
		{
			return DataToStringPrototype(this);
		}
	}
}
