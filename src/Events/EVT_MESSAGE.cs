/*
 * Models a three-byte event that pairs a window id with a message id, both single bytes kept in
 * Params. DecodeData and EncodeData copy them between fixed byte positions. ToString falls back to
 * the base class's default text through a replaceable delegate.
 */
namespace soldier.Events
{
    public class EVT_MESSAGE : FF7EventObject
    {
        public delegate string DataToStringFunc( EVT_MESSAGE pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate( EVT_MESSAGE pEvent )
        {
            return pEvent.DefaultToString();
        };

        public EVT_MESSAGE()
            : base()
        {
            OpCode = eventOpCodes.EVT_MESSAGE;
            this.Size = 3;

            this._properties.Add( "IdWindow" );
            this._properties.Add( "IdMessage" );
        }

        public byte IdWindow
        {
            get { return (byte)Params["IdWindow"]; }
            set { Params["IdWindow"] = value; }
        }

        public byte IdMessage
        {
            get { return (byte)Params["IdMessage"]; }
            set { Params["IdMessage"] = value; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // Byte 0 is the opcode, byte 1 the window id and byte 2 the message id.
            this.Params.Add( "IdWindow", Data[1] );
            this.Params.Add( "IdMessage", Data[2] );
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)OpCode;
            this.Data[0] = (byte)OpCode;
            this.Data[1] = (byte)Params["IdWindow"];
            this.Data[2] = (byte)Params["IdMessage"];
        }

        /// <summary>
        /// This overrides CheckProperties directly instead of adding a separate checkProperties.
        /// Calls made through the base type therefore reach it, and it only defers to the base.
        /// </summary>
        internal override void CheckProperties()
        {
            base.CheckProperties();
        }

        public override string ToString()
        {
            return EVT_MESSAGE.DataToStringPrototype( this );
        }
    }
}
