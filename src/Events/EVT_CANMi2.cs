/*
 * Defines the STAY-WAIT variant of the five-byte animation-play event: FF7EventAnim2 supplies the
 * operands and byte layout, and the replaceable static DataToStringPrototype delegate formats
 * ToString.
 */
namespace soldier.Events
{
	public class EVT_CANMi2 : FF7EventAnim2
	{
        public delegate string DataToStringFunc(EVT_CANMi2 pEvent);
        public static DataToStringFunc DataToStringPrototype = ( EVT_CANMi2 pEvent ) => pEvent.dataToString( "Play frames {0}-{1} of animation {2} at speed {3} (STAY-WAIT)" );

		public EVT_CANMi2() : base()
        {
            this.OpCode = eventOpCodes.EVT_CANMi2;
            this.Size = 5;
		}

		public override string ToString()
		{
			return DataToStringPrototype(this);
		}
	}
}
