/*
 * Represents a ten-byte field-change event: the opcode, then four little-endian 16-bit words for
 * field id, X, Y and Z, then one direction byte. DecodeData fills Params from Data and the typed
 * properties cast those entries. EncodeData writes them back into a fresh array of Size bytes, and
 * ToString hands the event to a replaceable static formatter.
 */
using System;
using soldier;

namespace soldier.Events
{
    /// <summary>
    /// Event: change to another field
    /// </summary>
    public class EVT_MAPJUMP : FF7EventObject
    {
        #region Prototypes

        /// <summary>
        /// Signature of the formatter used by ToString. It is held in a public static field, so
        /// reassigning it changes the text that ToString returns for every EVT_MAPJUMP.
        /// </summary>
        public delegate string DataToStringFunc(EVT_MAPJUMP pEvent);
        /// <summary>
        /// Function used by the ToString() method
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = pEvent =>
        {
            return String.Format("ChangeFieldTo( FieldID={0}, X={1}, Y={2}, Z={3}, Dir={4} ", pEvent.FieldId, pEvent.PlayerX, pEvent.PlayerY, pEvent.PlayerZ, pEvent.PlayerDirection);
        };
        #endregion

        public EVT_MAPJUMP()
        {
            this.OpCode = eventOpCodes.EVT_MAPJUMP;
            this.Size = 10;

            _properties.Add("FieldId");
            _properties.Add("X");
            _properties.Add("Y");
            _properties.Add("Z");
            _properties.Add("Direction");
        }

        /// <summary>
        /// The properties use Params keys that differ from their own names: PlayerX reads "X" and
        /// PlayerDirection reads "Direction". Those keys must match the ones listed in the
        /// constructor and added by DecodeData.
        /// </summary>
        public ushort FieldId {
            get
            {
                return (ushort)Params["FieldId"];
            }
            set
            {
                Params["FieldId"] = value;
            }
        }
        public ushort PlayerX {
            get
            {
                return (ushort)Params["X"];
            }
            set
            {
                Params["X"] = value;
            }
        }
        public ushort PlayerY {
            get
            {
                return (ushort)Params["Y"];
            }
            set
            {
                Params["Y"] = value;
            }
        }
        public ushort PlayerZ {
            get
            {
                return (ushort)Params["Z"];
            }
            set
            {
                Params["Z"] = value;
            }
        }
        public byte PlayerDirection {
            get
            {
                return (byte)Params["Direction"];
            }
            set
            {
                Params["Direction"] = value;
            }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();

            // Each word is stored low byte first, so bytes 0x34 and 0x12 give 0x34 + 0x12*256 =
            // 0x1234, or 4660.
            this.Params.Add("FieldId", Data[1] + (Data[2] * 256));
            this.Params.Add("X", Data[3] + (Data[4] * 256));
            this.Params.Add("Y", Data[5] + (Data[6] * 256));
            this.Params.Add("Z", Data[7] + (Data[8] * 256));
            this.Params.Add("Direction", Data[9]);
        }
        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            Data[0] = (byte)this.OpCode;
            // Each word is split back into its low byte (& 0xff) and then its high byte (>> 8),
            // mirroring DecodeData. Bits above 16 are lost in the byte cast.
            Data[1] = (byte)(Params["FieldId"] & 0xff);
            Data[2] = (byte)(Params["FieldId"] >> 8);
            Data[3] = (byte)(Params["X"] & 0xff);
            Data[4] = (byte)(Params["X"] >> 8);
            Data[5] = (byte)(Params["Y"] & 0xff);
            Data[6] = (byte)(Params["Y"] >> 8);
            Data[7] = (byte)(Params["Z"] & 0xff);
            Data[8] = (byte)(Params["Z"] >> 8);
            // This reads through PlayerDirection, which casts the stored value to byte, rather
            // than indexing Params directly.
            Data[9] = this.PlayerDirection;
        }

        internal void checkProperties()
        {
            this.CheckProperties();
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
