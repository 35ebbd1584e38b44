/*
 * Models a three-byte turn event whose one operand, a bank and a value, lives in the Params
 * dictionary. DecodeData fills Params from Data and EncodeData rebuilds Data from them. ToString
 * goes through a static delegate, and swapping it changes the text of every instance.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_DIR : FF7EventObject
    {
        public delegate string DataToStringFunc( EVT_DIR pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate( EVT_DIR pEvent )
        {
            return string.Format( "TurnToDirection( {0} )", pEvent.DecodeVariable(pEvent.Direction) );
        };

        public EVT_DIR() : base()
        {
            OpCode = eventOpCodes.EVT_DIR;
            this.Size = 3;

            this._properties.Add( "Bank" );
            this._properties.Add( "Value" );
        }

        public StrVariables Direction
        {
            // A fresh value is built from Params on each read, so edits to it reach the event only
            // when it is assigned back.
            get { return new StrVariables((eventBanks)Params["Bank"], Params["Value"]); }
            set { Params["Bank"] = (ushort)value.bank; Params["Value"] = value.address; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // Byte 0 is the opcode, byte 1 the whole bank and byte 2 the one-byte value.
            this.Params.Add( "Bank", Data[1] );
            this.Params.Add( "Value", this.DecodeOper( Data, 2, zlen.Z_BYTE ) );
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            List<byte> _data = new List<byte>();
            _data.Add( (byte)OpCode );
            _data.Add( (byte)Direction.bank );
            _data.AddRange( this.EncodeOper( Direction.address, zlen.Z_BYTE ) );
            Data = _data.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }

        public override string ToString()
        {
            return EVT_DIR.DataToStringPrototype( this );
        }
    }
}
