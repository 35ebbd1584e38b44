/*
 * Defines a conditional event comparing two unsigned byte operands with a one-byte jump offset,
 * handing decoding, encoding, checks and label building to FF7EventIF with byte size and neither
 * the sign nor the long flag.
 */
namespace soldier.Events
{
    public class EVT_IFUB : FF7EventIF
    {
        public delegate string DataToStringFunc( EVT_IFUB pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate ( EVT_IFUB pEvent ) {
            return pEvent.DataToString( "If-ub( [P1] ) Then", pEvent.DecodeParamValue( pEvent.FirstValue, zlen.Z_BYTE, false ), pEvent.DecodeParamValue( pEvent.SecondValue, zlen.Z_BYTE, false ) );
        };

        /// <summary>
        /// Six bytes: opcode, bank byte, two one-byte operands, condition byte and a one-byte jump.
        /// </summary>
        public EVT_IFUB() : base( eventOpCodes.EVT_IFUB, 6 ) {}

        internal override void DecodeData() {
            base.DecodeData( zlen.Z_BYTE, false, false );
        }

        internal override void EncodeData() {
            base.EncodeData( zlen.Z_BYTE, false, false );
        }

        internal void checkProperties() {
            base.CheckProperties( zlen.Z_BYTE, false, false );
        }

        public override string ToString() {
            return DataToStringPrototype( this );
        }
    }
}
