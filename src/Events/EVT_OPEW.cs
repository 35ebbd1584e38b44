/*
 * Models an event holding a destination variable with a one-byte address and a source variable
 * with a signed two-byte address, both banks packed as nibbles of one byte. DecodeData fills
 * Params from Data, Source and Destination map Params to StrVariables, and EncodeData rebuilds
 * Data in the same order.
 */
using System.Collections.Generic;

namespace soldier.Events
{
	public class EVT_OPEW : FF7EventObject
	{
		public EVT_OPEW() :base()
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
				this.Params["SrcValue"] = (short)value.address;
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
            this.Params.Add( "SrcBank", this.Data[ 1 ] & 15 );
            this.Params.Add( "DstBank", this.Data[ 1 ] >> 4 );
            // The source is a signed word at bytes 3 and 4, while the destination is one unsigned
            // byte at byte 2, so the event spans at least five bytes.
            this.Params.Add("SrcValue", DecodeOper( this.Data, 3, zlen.Z_WORD, true ) );
            this.Params.Add("DstValue", DecodeOper( this.Data, 2, zlen.Z_BYTE, false ) );
		}

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size]; 
            List<byte> arr = new List<byte>();
            arr.Add( (byte)this.OpCode);
            // The bank byte is built as in decoding: destination bank in the high nibble, with the
            // source bank added to the low nibble; e.g. banks 1 and 2 give 0x12.
            arr.Add((byte)( (ushort)this.Destination.bank << 4 ));
            arr.AddRange( EncodeOper( this.Destination.address, zlen.Z_BYTE, false ) );
            arr[1] += (byte)(ushort)this.Source.bank;
            arr.AddRange( EncodeOper( this.Source.address, zlen.Z_WORD, true ) );

            this.Data = arr.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
	}
}
