/*
 * Models a three-byte event that seeds the random generator from one variable, a bank and a
 * one-byte value kept in Params. Decoding and encoding move the two between bytes 1 and 2, and
 * ToString uses a replaceable static delegate.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_RDMSD : FF7EventObject
    {
        public delegate string DataToStringFunc( EVT_RDMSD pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate( EVT_RDMSD pEvent )
        {
            return string.Format( "SeedRandomGeneratorWith( {0} )", pEvent.DecodeVariable( pEvent.Seed ) );
        };

        public EVT_RDMSD() : base()
        {
            OpCode = eventOpCodes.EVT_RDMSD;
            this.Size = 3;

            this._properties.Add( "DstBank" );
            this._properties.Add( "DstValue" );
        }

        public StrVariables Seed
        {
            // Reads and writes the DstBank and DstValue keys, the same ones that DecodeData fills.
            get { return new StrVariables((eventBanks)Params["DstBank"], Params["DstValue"]); }
            set { Params["DstBank"] = (ushort)value.bank; Params["DstValue"] = (ushort)value.address; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add( "DstBank", Data[1] & 0x0F ); //la variable dest. est immédiate sur un nibble.
            this.Params.Add( "DstValue", this.DecodeOper( Data, 2, zlen.Z_BYTE ) );
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            List<byte> _data = new List<byte>();
            _data.Add( (byte)OpCode );
            // The bank is written as a whole byte, but decoding reads back only its low nibble, so
            // a bank of 16 or more does not round-trip.
            _data.Add( (byte)Seed.bank );
            _data.AddRange( this.EncodeOper( Seed.address, zlen.Z_BYTE ) );
            Data = _data.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }

        public override string ToString()
        {
            return EVT_RDMSD.DataToStringPrototype( this );
        }
    }
}
