/*
 * Models a seven-byte event holding four variables, an item type and three AP values, each a bank
 * and a one-byte value in Params. The four banks are packed as nibbles into bytes 1 and 2, and the
 * values fill bytes 3 to 6. DecodeData and EncodeData convert between that layout and Params.
 * There is no ToString override, so the text comes from the base class.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_SMTRA : FF7EventObject
    {
        public EVT_SMTRA()
            : base()
        {
            OpCode = eventOpCodes.EVT_SMTRA;
            this.Size = 7;

            this._properties.Add( "BankT" );
            this._properties.Add( "BankA1" );
            this._properties.Add( "BankA2" );
            this._properties.Add( "BankA3" );
            this._properties.Add( "ValueT" );
            this._properties.Add( "ValueA1" );
            this._properties.Add( "ValueA2" );
            this._properties.Add( "ValueA3" );
        }

        public StrVariables ItemType
        {
            // Each property builds a new variable from its bank and value keys on read, and writes
            // both keys on assignment.
            get { return new StrVariables( (eventBanks)Params["BankT"], Params["ValueT"] ); }
            set { Params["BankT"] = (ushort)value.bank; Params["ValueT"] = (ushort)value.address; }
        }

        public StrVariables AP1
        {
            get { return new StrVariables( (eventBanks)Params["BankA1"], Params["ValueA1"] ); }
            set { Params["BankA1"] = (ushort)value.bank; Params["ValueA1"] = (ushort)value.address; }
        }

        public StrVariables AP2
        {
            get { return new StrVariables( (eventBanks)Params["BankA2"], Params["ValueA2"] ); }
            set { Params["BankA2"] = (ushort)value.bank; Params["ValueA2"] = (ushort)value.address; }
        }

        public StrVariables AP3
        {
            get { return new StrVariables( (eventBanks)Params["BankA3"], Params["ValueA3"] ); }
            set { Params["BankA3"] = (ushort)value.bank; Params["ValueA3"] = (ushort)value.address; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // ItemType is the high nibble and AP1 the low nibble of byte 1; AP2 is the high nibble
            // and AP3 the low nibble of byte 2.
            this.Params.Add( "BankT", Data[1] >> 4 );
            this.Params.Add( "BankA1", Data[1] & 0x0F );
            this.Params.Add( "BankA2", Data[2] >> 4 );
            this.Params.Add( "BankA3", Data[2] & 0x0F );
            this.Params.Add( "ValueT", this.DecodeOper( Data, 3, zlen.Z_BYTE ) );
            this.Params.Add( "ValueA1", this.DecodeOper( Data, 4, zlen.Z_BYTE ) );
            this.Params.Add( "ValueA2", this.DecodeOper( Data, 5, zlen.Z_BYTE ) );
            this.Params.Add( "ValueA3", this.DecodeOper( Data, 6, zlen.Z_BYTE ) );
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            List<byte> _data = new List<byte>();
            _data.Add( (byte)OpCode );
            // Shift and add need each bank to be below 16. Banks 1, 2, 0 and 3 give byte 1 = 0x12
            // and byte 2 = 0x03.
            _data.Add( (byte)(((byte)ItemType.bank << 4) + (byte)AP1.bank) );
            _data.Add( (byte)(((byte)AP2.bank << 4) + (byte)AP3.bank) );
            // The values follow in the same order as the banks, one byte each.
            _data.AddRange( this.EncodeOper( ItemType.address, zlen.Z_BYTE ) );
            _data.AddRange( this.EncodeOper( AP1.address, zlen.Z_BYTE ) );
            _data.AddRange( this.EncodeOper( AP2.address, zlen.Z_BYTE ) );
            _data.AddRange( this.EncodeOper( AP3.address, zlen.Z_BYTE ) );
            Data = _data.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
