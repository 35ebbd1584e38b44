/*
 * Describes a seven-byte unsigned byte comparison event whose decoding, encoding and checking go
 * through FF7EventIF. Each of these calls passes the same three arguments: the byte width, false
 * and true. Changing one call without the others breaks the round trip from bytes to event and
 * back.
 */
namespace soldier.Events
{
    /// <summary>
    /// Unsigned byte compare with a 16-bit jump offset; 7 bytes in all.
    /// </summary>
    public class EVT_IFUBL : FF7EventIF
    {
        public delegate string DataToStringFunc( EVT_IFUBL pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate ( EVT_IFUBL pEvent ) {
            // Both compared values are shown as one-byte operands.
            return pEvent.DataToString( "If-ub( [P1] ) Then", pEvent.DecodeParamValue( pEvent.FirstValue, zlen.Z_BYTE, false ), pEvent.DecodeParamValue( pEvent.SecondValue, zlen.Z_BYTE, false ) );
        };

        public EVT_IFUBL() : base( eventOpCodes.EVT_IFUBL, 7 ) {}

        internal override void DecodeData() {
            base.DecodeData( zlen.Z_BYTE, false, true );
        }

        internal override void EncodeData() {
            base.EncodeData( zlen.Z_BYTE, false, true );
        }

        internal void checkProperties() {
            base.CheckProperties( zlen.Z_BYTE, false, true );
        }

        public override string ToString() {
            return DataToStringPrototype( this );
        }
    }
}
