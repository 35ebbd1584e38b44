/*
 * Models a four-byte event laid out as opcode, destination bank, entity byte and a one-byte
 * destination value. The bank/value pair is exposed as a StrVariables and is converted through
 * DecodeOper and EncodeOper.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_GETAI : FF7EventObject
    {
        public EVT_GETAI()
        {
            this.OpCode = eventOpCodes.EVT_GETAI;
            this.Size = 4;

            _properties.Add("BankT");
            _properties.Add("ValueT");
            _properties.Add("Entity");
        }

        public StrVariables Destination
        {
            // Builds a fresh StrVariables from the stored pair on every read. Changing the
            // returned object does not update Params, so assign the property instead.
            get { return (new StrVariables((eventBanks)Params["BankT"], Params["ValueT"])); }
            set
            {
                Params["BankT"] = (byte)value.bank;
                Params["ValueT"] = (ushort)value.address;
            }
        }

        public byte EntityID { get { return ((byte)Params["Entity"]); } set { Params["Entity"] = value; } }


        internal override void DecodeData()
        {
            this.Params.Clear();

            this.Params.Add("BankT", this.Data[1]);
            this.Params.Add("Entity", this.Data[2]);
            // The value sits after the entity byte, at offset 3, while the bank comes first at
            // offset 1.
            this.Params.Add("ValueT", this.DecodeOper(this.Data, 3, zlen.Z_BYTE));
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            List<byte> NewFlow = new List<byte>();

            NewFlow.Add((byte)this.OpCode);
            NewFlow.Add((byte)this.Destination.bank);
            NewFlow.Add(this.EntityID);
            // Appends the bytes in wire order (opcode, bank, entity, value) so the list matches
            // what DecodeData reads.
            NewFlow.AddRange(this.EncodeOper(this.Destination.address, zlen.Z_BYTE));

            this.Data = NewFlow.ToArray();
        }

        #region ToString Methods

        public delegate string DataToStringFunc(EVT_GETAI pEvent);
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_GETAI pEvent)
        {
            return (pEvent.DefaultToString());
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
