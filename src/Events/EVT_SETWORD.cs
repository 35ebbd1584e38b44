/*
 * Models a five-byte word assignment from a source variable to a destination variable, each a bank
 * and a value in Params. The two banks share byte 1, the destination value takes byte 2 and the
 * source value takes a word at bytes 3 and 4. DecodeData and EncodeData convert in both
 * directions, and ToString uses a replaceable static delegate.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_SETWORD : FF7EventObject
    {
        public delegate string DataToStringFunc( EVT_SETWORD pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate( EVT_SETWORD pEvent )
        {
            return string.Format( "{0} = {1} (W)", pEvent.DecodeVariable( pEvent.Destination ), pEvent.DecodeVariable( pEvent.Source ) );
        };

        public EVT_SETWORD() : base()
        {
            OpCode = eventOpCodes.EVT_SETWORD;
            this.Size = 5;

            this._properties.Add( "SrcBank" );
            this._properties.Add( "DstBank" );
            this._properties.Add( "SrcValue" );
            this._properties.Add( "DstValue" );
        }

        public StrVariables Source
        {
            get { return new StrVariables((eventBanks)Params["SrcBank"], Params["SrcValue"]); }
            set { Params["SrcBank"] = (ushort)value.bank; Params["SrcValue"] = (ushort)value.address; }
        }

        public StrVariables Destination
        {
            get { return new StrVariables((eventBanks)Params["DstBank"], Params["DstValue"]); }
            set { Params["DstBank"] = (ushort)value.bank; Params["DstValue"] = (ushort)value.address; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // The source bank is the low nibble of byte 1 and the destination bank its high
            // nibble, although the source value is stored after the destination value.
            this.Params.Add( "SrcBank", Data[1] & 0x0F );
            this.Params.Add( "DstBank", Data[1] >> 4 );
            this.Params.Add( "SrcValue", this.DecodeOper( Data, 3, zlen.Z_WORD, true ) );
            this.Params.Add( "DstValue", this.DecodeOper( Data, 2, zlen.Z_BYTE, false ) );
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            List<byte> _data = new List<byte>();
            _data.Add( (byte)OpCode );
            // Byte 1 starts with the destination bank in its high nibble, and the source bank is
            // added into the low nibble once the destination byte is appended. For a destination
            // bank of 1 and a source bank of 2, that gives 0x12.
            _data.Add( (byte)((byte)Destination.bank << 4) );
            _data.AddRange( this.EncodeOper( Destination.address, zlen.Z_BYTE, false ) );
            _data[1] += (byte)Source.bank;
            _data.AddRange( this.EncodeOper( Source.address, zlen.Z_WORD, true ) );
            Data = _data.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }

        public override string ToString()
        {
            return EVT_SETWORD.DataToStringPrototype( this );
        }
    }
}
