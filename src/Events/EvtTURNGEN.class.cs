/*
 * Reads and writes the turn-generation event. It holds a rotation given as a bank plus a one-byte
 * value, followed by a rotation type, a step count and a calculation type. DecodeData maps the six
 * raw bytes to Params entries, and the properties convert those entries to StrVariables, bytes and
 * enum values. EncodeData writes them back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    public class EVT_TURNGEN : FF7EventObject
    {
        /// <summary>Delegate function type for the Event's parameters parser procedure</summary>
        public delegate String DataToStringFunc(EVT_TURNGEN pEvent);
        /// <summary>Default procedure to serialize an Event to a string</summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_TURNGEN pEvent)
        {
            // Only Rotation goes through DecodeVariable; the rotation type, step count and TypeId
            // are printed as their enum or numeric values.
            return String.Format("GenerateTurn( Rotation={0}, Type={1}, Steps={2}, Calcul={3} )", 
                    pEvent.DecodeVariable(pEvent.Rotation),
                    pEvent.RotationType,
                    pEvent.Steps,
                    pEvent.TypeId
                );
        };
        
        public EVT_TURNGEN()
        { 
            this.OpCode = eventOpCodes.EVT_TURNGEN;
            // Six bytes: the opcode, rotation bank, rotation value, rotation type, steps and type.
            this.Size = 6;
            this._properties.Add("BankF");
            this._properties.Add("ValueF");
            this._properties.Add("RotateType");
            this._properties.Add("Step");
            this._properties.Add("Type");
        }

        public StrVariables Rotation
        {
            get { return new StrVariables((eventBanks)((int)this.Params["BankF"]), (long)this.Params["ValueF"]); }
            set
            {
                this.Params["BankF"] = (ushort)value.bank;
                this.Params["ValueF"] = (ushort)value.address;
            }
        }

        public eventRotateTypes RotationType
        {
            get { return (eventRotateTypes)this.Params["RotateType"]; }
            set { this.Params["RotateType"] = (byte)value; }
        }

        public byte Steps
        {
            get { return (byte)this.Params["Step"]; }
            set { this.Params["Step"] = (long)value; }
        }

        public eventStepTypes TypeId
        {
            get { return (eventStepTypes)this.Params["Type"]; }
            set { this.Params["Type"] = (byte)value; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            // Unlike the fade and scroll events, the bank takes the whole of byte 1 rather than a
            // nibble.
            this.Params.Add("BankF", (long)(this.Data[1]));
            // The rotation value is a single byte at offset 2, decoded with DecodeOper's flag
            // clear.
            this.Params.Add("ValueF", this.DecodeOper(this.Data, 2, zlen.Z_BYTE, false));
            this.Params.Add("RotateType", (long)this.Data[3]);
            this.Params.Add("Step", (long)this.Data[4]);
            this.Params.Add("Type", (long)this.Data[5]);
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            List<byte> temp = new List<byte>();
            temp.Add((byte)this.OpCode);
            // Bank and value are written as two separate bytes, mirroring the offsets DecodeData
            // reads.
            temp.Add((byte)this.Rotation.bank);
            temp.AddRange(this.EncodeOper(this.Rotation.address, zlen.Z_BYTE, false));
            temp.Add((byte)this.RotationType);
            temp.Add((byte)this.Steps);
            temp.Add((byte)this.TypeId);
            this.Data = temp.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }

        public override string ToString()
        {
            // Goes through the static delegate, so assigning a new DataToStringPrototype changes
            // the text of every turn event.
            return DataToStringPrototype(this);
        }
    }
}
