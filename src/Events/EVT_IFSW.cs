/*
 * Defines an eight-byte conditional event on FF7EventIF. Its decoding, encoding and checks all
 * call the base helpers with word-sized operands and the same pair of flags, true then false.
 */
namespace soldier.Events
{
    public class EVT_IFSW : FF7EventIF
    {
        public delegate string DataToStringFunc( EVT_IFSW pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate( EVT_IFSW pEvent )
        {
            // Both operands are decoded as words, and only the last flag differs between the first
            // value and the second.
            return pEvent.DataToString( "If ( [P1] ) Then", pEvent.DecodeParamValue( pEvent.FirstValue, zlen.Z_WORD, false ), pEvent.DecodeParamValue( pEvent.SecondValue, zlen.Z_WORD, true ) );
        };

        public EVT_IFSW()
            : base( eventOpCodes.EVT_IFSW, 8 )
        {
        }

        internal override void DecodeData()
        {
            DecodeData( zlen.Z_WORD, true, false );
        }

        internal override void EncodeData()
        {
            EncodeData( zlen.Z_WORD, true, false );
        }

        internal void checkProperties()
        {
            CheckProperties( zlen.Z_WORD, true, false );
        }

        public override string ToString()
        {
            return EVT_IFSW.DataToStringPrototype( this );
        }
    }
}
