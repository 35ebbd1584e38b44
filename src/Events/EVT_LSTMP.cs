/*
 * Models a three-byte event made of an opcode, a bank byte and a one-byte value. The bank and
 * value are exposed as the MapId StrVariables pair and converted with DecodeOper and EncodeOper.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_LSTMP : FF7EventObject
    {
        public EVT_LSTMP()
        {
            this.OpCode = eventOpCodes.EVT_LSTMP;
            this.Size = 3;

            _properties.Add("Bank");
            _properties.Add("Value");
        }

        public StrVariables MapId
        {
            // Returns a new StrVariables on every read, so edits take effect only by assigning
            // MapId.
            get { return (new StrVariables((eventBanks)Params["Bank"], Params["Value"])); }
            set
            {
                Params["Bank"] = (byte)value.bank;
                Params["Value"] = (ushort)value.address;
            }
        }


        internal override void DecodeData()
        {
            this.Params.Clear();

            this.Params.Add("Bank", this.Data[1]);
            // The one-byte value follows the bank at offset 2. Z_BYTE tells DecodeOper its width
            // and matches the Z_BYTE used in EncodeData.
            this.Params.Add("Value", this.DecodeOper(this.Data, 2, zlen.Z_BYTE));
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            List<byte> NewFlow = new List<byte>();

            NewFlow.Add((byte)this.OpCode);
            NewFlow.Add((byte)this.MapId.bank);
            NewFlow.AddRange(this.EncodeOper(this.MapId.address, zlen.Z_BYTE));

            this.Data = NewFlow.ToArray();
        }

        #region Functions needed by the Script Engine
        internal void checkProperties()
        {
            this.CheckProperties();
        }
        #endregion
    }
}
