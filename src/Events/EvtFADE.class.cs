/*
 * Reads and writes the fade event, a nine-byte record with an opcode and eight parameter bytes.
 * DecodeData splits the raw Data bytes into named Params entries. The typed properties read and
 * write those same entries, and EncodeData rebuilds Data from the properties, so Params must be
 * filled before encoding. Each colour channel is a bank plus a one-byte value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    public class EVT_FADE : FF7EventObject
    {
        /// <summary>Delegate function type for the Event's parameters parser procedure</summary>
        public delegate String DataToStringFunc(EVT_FADE pEvent);
        /// <summary>Default procedure to serialize an Event to a string</summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_FADE pEvent)
        {
            // The three colour channels are passed through DecodeVariable together with their
            // bank. Speed, Type and Adjust are printed directly.
            return String.Format("Fade( Red={0}, Green={1}, Blue={2}, Speed={3}, Type={4}, Adjust={5} )", 
                    pEvent.DecodeVariable(pEvent.Red),
                    pEvent.DecodeVariable(pEvent.Green),
                    pEvent.DecodeVariable(pEvent.Blue),
                    pEvent.Speed, 
                    pEvent.TypeId,
                    pEvent.Adjust
                );
        };
        
        public EVT_FADE()
        { 
            this.OpCode = eventOpCodes.EVT_FADE;
            // Nine bytes: the opcode, two bank bytes, three channel value bytes, then Speed, Type
            // and Adjust.
            this.Size = 9;
            // These names are the same keys DecodeData adds and the property getters read.
            this._properties.Add("BankR");
            this._properties.Add("BankG");
            this._properties.Add("BankB");
            this._properties.Add("ValueR");
            this._properties.Add("ValueG");
            this._properties.Add("ValueB");
            this._properties.Add("Speed");
            this._properties.Add("Type");
            this._properties.Add("Adjust");
        }

        public StrVariables Red
        {
            // Builds a new StrVariables from the two Params entries on each call, so changing the
            // returned struct does not change the event until it is assigned back through the
            // setter.
            get { return new StrVariables((eventBanks)((int)this.Params["BankR"]), (long)this.Params["ValueR"]); }
            set
            {
                this.Params["BankR"] = (ushort)value.bank;
                this.Params["ValueR"] = (ushort)value.address;
            }
        }

        public StrVariables Green
        {
            get { return new StrVariables((eventBanks)((int)this.Params["BankG"]), (long)this.Params["ValueG"]); }
            set
            {
                this.Params["BankG"] = (ushort)value.bank;
                this.Params["ValueG"] = (ushort)value.address;
            }
        }

        public StrVariables Blue
        {
            get { return new StrVariables((eventBanks)((int)this.Params["BankB"]), (long)this.Params["ValueB"]); }
            set
            {
                this.Params["BankB"] = (ushort)value.bank;
                this.Params["ValueB"] = (ushort)value.address;
            }
        }

        public byte Speed
        {
            get { return (byte)this.Params["Speed"]; }
            set { this.Params["Speed"] = (long)value; }
        }

        public eventFadeTypes TypeId
        {
            get { return (eventFadeTypes)this.Params["Type"]; }
            set { this.Params["Type"] = (byte)value; }
        }

        public byte Adjust
        {
            get { return (byte)this.Params["Adjust"]; }
            set { this.Params["Adjust"] = (long)value; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // Byte 1 packs two banks, with red in the high nibble and green in the low nibble; for
            // example, 0x31 gives BankR 3 and BankG 1. Blue's bank takes the whole of byte 2.
            this.Params.Add("BankR", (long)(this.Data[1] >> 4));
            this.Params.Add("BankG", (long)(this.Data[1] & 0x0F));
            this.Params.Add("BankB", (long)this.Data[2]);
            // Each channel value is one byte, at offsets 3, 4 and 5, decoded with DecodeOper's
            // flag clear.
            this.Params.Add("ValueR", this.DecodeOper(this.Data, 3, zlen.Z_BYTE, false));
            this.Params.Add("ValueG", this.DecodeOper(this.Data, 4, zlen.Z_BYTE, false));
            this.Params.Add("ValueB", this.DecodeOper(this.Data, 5, zlen.Z_BYTE, false));
            this.Params.Add("Speed", (long)this.Data[6]);
            this.Params.Add("Type", (long)this.Data[7]);
            this.Params.Add("Adjust", (long)this.Data[8]);
        }

        internal override void EncodeData()
        {
            // Bytes are rebuilt from the properties, not copied from the old Data, so every Params
            // key must already be set.
            this.Data = new byte[this.Size];
            List<byte> temp = new List<byte>();
            temp.Add((byte) this.OpCode);
            // Reverses the nibble split: the red bank goes into the high nibble and the green bank
            // is added as the low nibble, so banks 3 and 1 give 0x31.
            temp.Add((byte)(((byte)this.Red.bank << 4) + (byte)this.Green.bank));
            temp.Add((byte)this.Blue.bank);
            temp.AddRange(this.EncodeOper(this.Red.address, zlen.Z_BYTE, false));
            temp.AddRange(this.EncodeOper(this.Green.address, zlen.Z_BYTE, false));
            temp.AddRange(this.EncodeOper(this.Blue.address, zlen.Z_BYTE, false));
            // Speed, Type and Adjust close the record in the same order DecodeData reads them.
            temp.Add(this.Speed);
            temp.Add((byte)this.TypeId);
            temp.Add(this.Adjust);
            this.Data = temp.ToArray();
        }

        internal void checkProperties()
        {
            // Exposes the base CheckProperties under this lower-case internal name.
            base.CheckProperties();
        }

        public override string ToString()
        {
            // Goes through the static delegate, so replacing DataToStringPrototype changes the
            // text of every fade event.
            return DataToStringPrototype(this);
        }
    }
}
