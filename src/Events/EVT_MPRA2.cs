/*
 * Models a six-byte event laid out as opcode, bank, window id, variable id and a two-byte value.
 * DecodeData and EncodeData move these bytes in and out of Params. The text form shows the value
 * through DecodeVariable.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_MPRA2 : FF7EventObject
    {
        public EVT_MPRA2()
        {
            this.OpCode = eventOpCodes.EVT_MPRA2;
            this.Size = 6;

            _properties.Add("IdWindow");
            _properties.Add("Bank");
            _properties.Add("Value");
            _properties.Add("IdVariable");
        }

        public byte IdWindow { get { return ((byte)Params["IdWindow"]); } set { Params["IdWindow"] = value; } }

        /// <summary>
        /// Pairs the bank with the 16-bit value in a fresh StrVariables on each read. Setting the
        /// property splits the pair back into Params.
        /// </summary>
        public StrVariables Value
        {
            get { return (new StrVariables((eventBanks)Params["Bank"], Params["Value"])); }
            set
            {
                Params["Bank"] = (byte)value.bank;
                Params["Value"] = (ushort)value.address;
            }
        }

        public byte IdVariable { get { return ((byte)Params["IdVariable"]); } set { Params["IdVariable"] = value; } }


        internal override void DecodeData()
        {
            this.Params.Clear();

            this.Params.Add("Bank", this.Data[1]);
            // The two-byte value starts at offset 4, after the window and variable bytes. Z_WORD
            // here has to agree with the Z_WORD used by EncodeData.
            this.Params.Add("Value", this.DecodeOper(this.Data, 4, zlen.Z_WORD));
            this.Params.Add("IdWindow", this.Data[2]);
            this.Params.Add("IdVariable", this.Data[3]);
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            List<byte> NewFlow = new List<byte>();

            NewFlow.Add((byte)this.OpCode);
            NewFlow.Add((byte)this.Value.bank);
            NewFlow.Add(this.IdWindow);
            NewFlow.Add(this.IdVariable);
            // Appends in wire order so the result matches the offsets DecodeData reads: bank at 1,
            // window at 2, variable at 3 and value at 4–5.
            NewFlow.AddRange(this.EncodeOper(this.Value.address, zlen.Z_WORD));

            this.Data = NewFlow.ToArray();
        }


        #region ToString Methods

        //LITERAL	SetMessageParameter( W0, Var=0, Value=Slot1 Level )
        public delegate string DataToStringFunc(EVT_MPRA2 pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_MPRA2 pEvent)
        {
            return (string.Format("SetMessageParameter( W{0}, Var={1}, Value={2} )", pEvent.IdWindow, pEvent.IdVariable, pEvent.DecodeVariable(pEvent.Value)));
        };
        #endregion

        #region Functions needed by the Script Engine
        internal void checkProperties()
        {
            this.CheckProperties();
        }
        #endregion

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
