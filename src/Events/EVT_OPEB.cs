/*
 * Models a byte-operand event holding a source and a destination variable, with both banks packed
 * as nibbles of one byte and each address in a byte of its own. DecodeData fills Params from Data,
 * Source and Destination map Params to StrVariables, and EncodeData rebuilds Data in the same
 * layout.
 */
using System.Collections.Generic;

namespace soldier.Events
{
	public class EVT_OPEB : FF7EventObject
	{
		public EVT_OPEB() :base()
		{
			this._properties.Add("SrcBank");
			this._properties.Add("DstBank");
			this._properties.Add("SrcValue");
			this._properties.Add("DstValue");
		}

        public StrVariables Source
		{
			get
			{
				return new StrVariables( (eventBanks)this.Params["SrcBank"], this.Params["SrcValue"] );
			}

			set
			{
				this.Params["SrcBank"] = (ushort)value.bank;
				this.Params["SrcValue"] = (ushort)value.address;
			}
		}

		public StrVariables Destination
		{
			get
			{
				return new StrVariables( (eventBanks)this.Params["DstBank"], this.Params["DstValue"] );
			}

			set
			{
				this.Params["DstBank"] = (ushort)value.bank;
				this.Params["DstValue"] = (ushort)value.address;
			}
		}

		internal override void DecodeData()
		{
			this.Params.Clear();
            // Byte 1 holds the source bank in its low nibble and the destination bank in its high
            // nibble; byte 2 is the destination address and byte 3 the source address.
            this.Params.Add( "SrcBank", this.Data[ 1 ] & 15 );
            this.Params.Add( "DstBank", this.Data[ 1 ] >> 4 );
            this.Params.Add( "SrcValue", DecodeOper( this.Data, 3, zlen.Z_BYTE, false ) );
            this.Params.Add( "DstValue", DecodeOper( this.Data, 2, zlen.Z_BYTE, false ) );
		}

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            List<byte> arr = new List<byte>();
            arr.Add( (byte)this.OpCode );
            // The destination bank goes into the high nibble first, and the source bank is added
            // to the low nibble after the destination address is appended; e.g. destination bank 3
            // and source bank 5 give 0x35.
            arr.Add( (byte)( (ushort)this.Destination.bank << 4 ) );
            arr.AddRange( EncodeOper( this.Destination.address, zlen.Z_BYTE, false ) );
            arr[ 1 ] += (byte)(ushort)this.Source.bank;
            arr.AddRange( EncodeOper( this.Source.address, zlen.Z_BYTE, false ) );
            this.Data = arr.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
	}
}
