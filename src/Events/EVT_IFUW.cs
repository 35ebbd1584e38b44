/*
 * Defines a conditional event comparing two unsigned word operands with a one-byte jump offset;
 * FF7EventIF does all decoding, encoding, checks and label building, given word size and neither
 * the sign nor the long flag.
 */
namespace soldier.Events
{
    public class EVT_IFUW : FF7EventIF
    {
        public delegate string DataToStringFunc( EVT_IFUW pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate ( EVT_IFUW pEvent ) {
            return pEvent.DataToString( "If-uw( [P1] ) Then", pEvent.DecodeParamValue( pEvent.FirstValue, zlen.Z_WORD, false ), pEvent.DecodeParamValue( pEvent.SecondValue, zlen.Z_WORD, false ) );
        };

        /// <summary>
        /// Eight bytes: opcode, bank byte, two 2-byte operands, condition byte and a one-byte jump.
        /// </summary>
        public EVT_IFUW()
            : base( eventOpCodes.EVT_IFUW, 8 )
        {
        }

        internal override void DecodeData()
        {
            base.DecodeData( zlen.Z_WORD, false, false );
        }

        internal override void EncodeData()
        {
            base.EncodeData( zlen.Z_WORD, false, false );
        }

        internal void checkProperties()
        {
            base.CheckProperties( zlen.Z_WORD, false, false );
        }

        public override string ToString()
        {
            return DataToStringPrototype( this );
        }
    }
}
