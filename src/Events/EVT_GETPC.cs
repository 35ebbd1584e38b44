/*
 * Models a four-byte event that pairs a party member with a destination variable, the variable
 * being a bank byte plus a one-byte address. DecodeData fills Params from Data, the typed
 * properties read and write those Params, and EncodeData rebuilds Data from them.
 */
using System.Collections.Generic;

namespace soldier.Events
{
	public class EVT_GETPC : FF7EventObject
	{
		public EVT_GETPC() : base()
		{
            this.OpCode = eventOpCodes.EVT_GETPC;
            this.Size = 4;

			this._properties.Add("Bank");
			this._properties.Add("Value");
			this._properties.Add("PartyMember");
		}

		public StrVariables Destination
		{
			get {return new StrVariables((eventBanks)this.Params["Bank"], this.Params["Value"]);}

			set
			{
                this.Params["Bank"] = (ushort)value.bank;
                this.Params["Value"] = (ushort)value.address;
			}
		}

		public eventPartyMembersID Member
		{
			get {return (eventPartyMembersID)this.Params["PartyMember"];}
			set {this.Params["PartyMember"] = (byte)value;}
		}

		internal override void DecodeData()
		{
			this.Params.Clear();
			this.Params.Add("Bank", this.Data[1]);
			this.Params.Add("PartyMember", this.Data[2]);
			// The address is the last byte, read as an unsigned one-byte operand; bank and member
			// are taken raw from bytes 1 and 2.
			this.Params.Add( "Value", DecodeOper( this.Data, 3, zlen.Z_BYTE, false ) );
		}

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            List<byte> arr = new List<byte>();
            arr.Add( (byte)this.OpCode );
            // Written in the same order DecodeData reads: opcode, bank, member, then address.
            arr.Add( (byte)this.Destination.bank );
            arr.Add( (byte)this.Member );
            arr.AddRange( EncodeOper( this.Destination.address, zlen.Z_BYTE, false ) );
            this.Data = arr.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
	}
}
