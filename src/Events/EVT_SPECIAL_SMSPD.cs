/*
 * Models a four-byte event that sets the message speed and has a two-byte opcode; DecodeData reads
 * only the speed byte into Params, MessageSpeed wraps it, and EncodeData writes the opcode, a zero
 * byte and the speed.
 */
namespace soldier.Events
{
    public class EVT_SPECIAL_SMSPD : FF7EventObject
    {
        public byte MessageSpeed
        {
            get
            {
                return (byte)this.Params[ "Speed" ];
            }

            set
            {
                this.Params[ "Speed" ] = (int)value;
            }
        }

        public EVT_SPECIAL_SMSPD() : base()
        {
            this.OpCode = eventOpCodes.EVT_SPECIAL_SMSPD;
            this.Size = 4;

            this._properties.Add( "Speed" );
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add( "Speed", this.Data[ 3 ] );
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            // The two-byte opcode is written high byte first into bytes 0 and 1; byte 2 is zero
            // and the speed sits in byte 3, where DecodeData reads it.
            this.Data[ 0 ] = (byte)( (ushort)this.OpCode >> 8 );
            this.Data[ 1 ] = (byte)( (ushort)this.OpCode & 0xFF );
            this.Data[ 2 ] = 0;
            this.Data[ 3 ] = (byte)this.Params[ "Speed" ];
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
