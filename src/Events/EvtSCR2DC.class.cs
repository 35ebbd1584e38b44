/*
 * Reads and writes the event printed as a smooth ScrollTo, whose X, Y and Speed are each a bank
 * plus a two-byte value. DecodeData fills Params from the nine raw bytes. The X, Y and Speed
 * properties wrap those entries as StrVariables, and EncodeData builds the bytes back from the
 * properties in the same layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    public class EVT_SCR2DC : FF7EventObject
    {
        /// <summary>Delegate function type for the Event's parameters parser procedure</summary>
        public delegate String DataToStringFunc(EVT_SCR2DC pEvent);
        /// <summary>Default procedure to serialize an Event to a string</summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_SCR2DC pEvent)
        {
            return String.Format("ScrollTo( X={0}, Y={1}, Mode=Smooth, Speed={2} )", 
                    pEvent.DecodeVariable(pEvent.X),
                    pEvent.DecodeVariable(pEvent.Y),
                    pEvent.DecodeVariable(pEvent.Speed)
                );
        };

        public EVT_SCR2DC()
        { 
            this.OpCode = eventOpCodes.EVT_SCR2DC;
            // Nine bytes: the opcode, two bytes of packed banks, then three two-byte values.
            this.Size = 9;
            this._properties.Add("BankX");
            this._properties.Add("BankY");
            this._properties.Add("BankS");
            this._properties.Add("ValueX");
            this._properties.Add("ValueY");
            this._properties.Add("ValueS");
        }

        public StrVariables X
        {
            // Returns a new struct on each call, so edits reach the event only through the setter.
            get { return new StrVariables((eventBanks)((int)this.Params["BankX"]), (long)this.Params["ValueX"]); }
            set
            {
                this.Params["BankX"] = (ushort)(value.bank);
                this.Params["ValueX"] = (ushort)(value.address);
            }
        }

        public StrVariables Y
        {
            get { return new StrVariables((eventBanks)((int)this.Params["BankY"]), (long)this.Params["ValueY"]); }
            set
            {
                this.Params["BankY"] = (ushort)value.bank;
                this.Params["ValueY"] = (ushort)value.address;
            }
        }

        public StrVariables Speed
        {
            get { return new StrVariables((eventBanks)((int)this.Params["BankS"]), (long)this.Params["ValueS"]); }
            set
            {
                this.Params["BankS"] = (ushort)value.bank;
                this.Params["ValueS"] = (ushort)value.address;
            }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // Byte 1 holds the X bank in its high nibble and the Y bank in its low nibble. Byte 2
            // holds the speed bank in its high nibble, and its low nibble is not read.
            this.Params.Add("BankX", (long)(this.Data[1] >> 4));
            this.Params.Add("BankY", (long)(this.Data[1] & 0x0F));
            this.Params.Add("BankS", (long)(this.Data[2] >> 4));
            // X and Y are decoded as words at offsets 3 and 5 with DecodeOper's flag set; Speed is
            // decoded at offset 7 with the flag clear.
            this.Params.Add("ValueX", this.DecodeOper(this.Data, 3, zlen.Z_WORD, true));
            this.Params.Add("ValueY", this.DecodeOper(this.Data, 5, zlen.Z_WORD, true));
            this.Params.Add("ValueS", this.DecodeOper(this.Data, 7, zlen.Z_WORD, false));
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            List<byte> temp = new List<byte>();
            temp.Add((byte)this.OpCode);
            // Uses the same nibble packing as DecodeData: an X bank of 2 and a Y bank of 5 give
            // 0x25.
            temp.Add((byte)(((byte)this.X.bank << 4) + (byte)this.Y.bank));
            // The speed bank goes into the high nibble of byte 2, leaving the low nibble zero.
            temp.Add((byte)((byte)this.Speed.bank << 4));
            temp.AddRange(this.EncodeOper(this.X.address, zlen.Z_WORD, true));
            temp.AddRange(this.EncodeOper(this.Y.address, zlen.Z_WORD, true));
            temp.AddRange(this.EncodeOper(this.Speed.address, zlen.Z_WORD, true));
            this.Data = temp.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }

        public override string ToString()
        {
            // Goes through the replaceable static delegate, so swapping DataToStringPrototype
            // changes the text of every scroll event.
            return DataToStringPrototype(this);
        }
    }
}
