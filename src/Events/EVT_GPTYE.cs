/*
 * Models a six-byte event that saves the party into three variables, each a bank and a one-byte
 * value held in Params. DecodeData unpacks the banks from nibbles of bytes 1 and 2 and the values
 * from bytes 3 to 5. EncodeData packs Params back into the same layout, and ToString uses a
 * replaceable static delegate.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_GPTYE : FF7EventObject
    {
        public delegate string DataToStringFunc( EVT_GPTYE pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate( EVT_GPTYE pEvent )
        {
            return string.Format( "Save party in {0}, {1}, {2}", pEvent.DecodeVariable( pEvent.FirstCharacter ), pEvent.DecodeVariable( pEvent.SecondCharacter ), pEvent.DecodeVariable( pEvent.ThirdCharacter ) );
        };

        public EVT_GPTYE() : base()
        {
            OpCode = eventOpCodes.EVT_GPTYE;
            this.Size = 6;

            this._properties.Add( "Bank1" );
            this._properties.Add( "Bank2" );
            this._properties.Add( "Bank3" );
            this._properties.Add( "Value1" );
            this._properties.Add( "Value2" );
            this._properties.Add( "Value3" );
        }

        public StrVariables FirstCharacter
        {
            // Each getter builds a new variable from its bank and value keys, and the setter
            // stores both keys back, so the properties and Params stay in step.
            get { return new StrVariables((eventBanks)Params["Bank1"], Params["Value1"]); }
            set { Params["Bank1"] = (ushort)value.bank; Params["Value1"] = (ushort)value.address; }
        }

        public StrVariables SecondCharacter
        {
            get { return new StrVariables((eventBanks)Params["Bank2"], Params["Value2"]); }
            set { Params["Bank2"] = (ushort)value.bank; Params["Value2"] = (ushort)value.address; }
        }

        public StrVariables ThirdCharacter
        {
            get { return new StrVariables((eventBanks)Params["Bank3"], Params["Value3"]); }
            set { Params["Bank3"] = (ushort)value.bank; Params["Value3"] = (ushort)value.address; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // Bank1 sits in the high nibble of byte 1 and Bank2 in its low nibble. Bank3 takes the
            // high nibble of byte 2, whose low nibble is not read.
            this.Params.Add( "Bank1", Data[1] >> 4 );
            this.Params.Add( "Bank2", Data[1] & 0x0F );
            this.Params.Add( "Bank3", Data[2] >> 4 );
            this.Params.Add( "Value1", this.DecodeOper( Data, 3, zlen.Z_BYTE ) );
            this.Params.Add( "Value2", this.DecodeOper( Data, 4, zlen.Z_BYTE ) );
            this.Params.Add( "Value3", this.DecodeOper( Data, 5, zlen.Z_BYTE ) );
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            List<byte> _data = new List<byte>();
            _data.Add( (byte)OpCode );
            // The banks are packed by shift and add, so each must be below 16. Banks 1, 2 and 3
            // give byte 1 = 0x12 and byte 2 = 0x30, with the low nibble of byte 2 left at zero.
            _data.Add( (byte)(((byte)FirstCharacter.bank << 4) + (byte)SecondCharacter.bank) );
            _data.Add( (byte)((byte)ThirdCharacter.bank << 4) );
            _data.AddRange( this.EncodeOper( FirstCharacter.address, zlen.Z_BYTE ) );
            _data.AddRange( this.EncodeOper( SecondCharacter.address, zlen.Z_BYTE ) );
            _data.AddRange( this.EncodeOper( ThirdCharacter.address, zlen.Z_BYTE ) );
            Data = _data.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }

        public override string ToString()
        {
            return EVT_GPTYE.DataToStringPrototype( this );
        }
    }
}
