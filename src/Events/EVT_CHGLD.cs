/*
 * Encodes and decodes a four-byte event naming two destinations, each a bank plus a one-byte value
 * operand. DecodeData unpacks the raw Data into the Params dictionary. DestinationLow and
 * DestinationHigh read and write those entries as StrVariables pairs, and EncodeData rebuilds Data
 * from them.
 */
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    public class EVT_CHGLD : FF7EventObject
    {
        public EVT_CHGLD()
        {
            this.OpCode = eventOpCodes.EVT_CHGLD;
            this.Size = 4;

            _properties.Add("BankL");
            _properties.Add("BankH");
            _properties.Add("ValueL");
            _properties.Add("ValueH");
        }

        public StrVariables DestinationLow
        {
            get
            {
                return new StrVariables((eventBanks)Params["BankL"], Params["ValueL"]);
            }
            set
            {
                Params["BankL"] = (ushort)value.bank;
                Params["ValueL"] = (ushort)value.address;
            }
        }
        public StrVariables DestinationHigh
        {
            get
            {
                return new StrVariables((eventBanks)Params["BankH"], Params["ValueH"]);
            }
            set
            {
                Params["BankH"] = (ushort)value.bank;
                Params["ValueH"] = (ushort)value.address;
            }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();

            // Byte 1 holds both banks as nibbles, with BankL in the high nibble and BankH in the
            // low one, so 0x21 decodes to BankL 2 and BankH 1.
            this.Params.Add("BankL", Data[1]>>4);
            this.Params.Add("BankH", Data[1] & 0xf);
            this.Params.Add("ValueL", DecodeOper(this.Data,2, zlen.Z_BYTE));
            this.Params.Add("ValueH", DecodeOper(this.Data, 3, zlen.Z_BYTE));
        }
        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            // This local list shadows the Data property, so the Add calls below build the list and
            // only the final assignment replaces the property. The byte[Size] allocated just above
            // is discarded.
            List<byte> Data = new List<byte>();
            Data.Add((byte)this.OpCode);
            // Each bank must lie in 0–15 to come back unchanged from DecodeData; banks 2 and 1
            // give (2<<4)+1 = 0x21.
            Data.Add((byte)(((int)this.DestinationLow.bank << 4) + (int)this.DestinationHigh.bank));
            Data.AddRange(EncodeOper(this.DestinationLow.address, zlen.Z_BYTE));
            Data.AddRange(EncodeOper(this.DestinationHigh.address, zlen.Z_BYTE));
            this.Data = Data.ToArray();
        }

        internal void checkProperties()
        {
            this.CheckProperties();
        }
    }
}
