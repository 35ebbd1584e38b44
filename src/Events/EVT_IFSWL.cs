/*
 * Defines a conditional event that compares two word operands, the second read as signed, and
 * carries a two-byte jump offset; FF7EventIF does the decoding, encoding, checks and label
 * building, given word size with the signed and long flags set.
 */
namespace soldier.Events
{
	public class EVT_IFSWL : FF7EventIF
	{
        public delegate string DataToStringFunc( EVT_IFSWL pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate ( EVT_IFSWL pEvent ) {
            return pEvent.DataToString( "If-sw( [P1] ) Then", pEvent.DecodeParamValue( pEvent.FirstValue, zlen.Z_WORD, false ), pEvent.DecodeParamValue( pEvent.SecondValue, zlen.Z_WORD, true ) );
        };

		/// <summary>
		/// Nine bytes: opcode, bank byte, two 2-byte operands, condition byte and a 2-byte jump.
		/// </summary>
		public EVT_IFSWL() : base( eventOpCodes.EVT_IFSWL, 9 )
		{
		}

        internal override void DecodeData()
		{
            base.DecodeData( zlen.Z_WORD, true, true );
		}

        internal override void EncodeData()
        {
            base.EncodeData( zlen.Z_WORD, true, true );
        }

        internal void checkProperties()
        {
            base.CheckProperties( zlen.Z_WORD, true, true );
        }

        public override string ToString()
        {
            return DataToStringPrototype( this );
        }
    }
}
