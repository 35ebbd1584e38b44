/*
 * Handles an 8-byte opcode with four variable operands, an item type and three AP values, plus a
 * literal Amount byte. Bytes 1 and 2 each pack two banks as high and low nibbles, type with AP1
 * and then AP2 with AP3. Bytes 3 to 6 hold the four values as single bytes, and byte 7 holds
 * Amount. DecodeData unpacks all of this into Params under separate bank and value keys, the
 * properties pair each bank with its value as StrVariables, and EncodeData writes them back in the
 * same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    public class EVT_DMTRA : FF7EventObject
    {
        public EVT_DMTRA()
        {
            OpCode = eventOpCodes.EVT_DMTRA;
            Size = 8;

            //Ajout des proprietes modifiables
            _properties.Add("BankT");
            _properties.Add("BankA1");
            _properties.Add("BankA2");
            _properties.Add("BankA3");
            _properties.Add("ValueT");
            _properties.Add("ValueA1");
            _properties.Add("ValueA2");
            _properties.Add("ValueA3");
            _properties.Add("Amount");
        }

        //Les methodes de gestion des proprietes
        public StrVariables ItemType
        {
            get { return new StrVariables((eventBanks)(int)Params["BankT"], Params["ValueT"]); }
            set 
            {
                Params["BankT"] = (long)(ushort)value.bank; 
                Params["ValueT"] = (long)(ushort)value.address; 
            }
        }
        public StrVariables AP1
        {
            get { return new StrVariables((eventBanks)(int)Params["BankA1"], Params["ValueA1"]); }
            set 
            {
                Params["BankA1"] = (long)(ushort)value.bank; 
                Params["ValueA1"] = (long)(ushort)value.address; 
            }
        }
        public StrVariables AP2
        {
            get { return new StrVariables((eventBanks)(int)Params["BankA2"], Params["ValueA2"]); }
            set 
            {
                Params["BankA2"] = (long)(ushort)value.bank; 
                Params["ValueA2"] = (long)(ushort)value.address; 
            }
        }
        public StrVariables AP3
        {
            get { return new StrVariables((eventBanks)(int)Params["BankA3"], Params["ValueA3"]); }
            set 
            {
                Params["BankA3"] = (long)(ushort)value.bank; 
                Params["ValueA3"] = (long)(ushort)value.address; 
            }
        }
        /// <summary>
        /// Amount is a plain byte with no bank, taken straight from byte 7.
        /// </summary>
        public byte Amount
        {
            get { return (byte)Params["Amount"]; }
            set { Params["Amount"] = (long)(byte)value; }
        }

        //gestion des donnees
        internal override void DecodeData()
        {
            Params.Clear();

            // Worked example: byte 1 of 0x31 gives BankT 3 and BankA1 1.
            Params.Add("BankT", (long)(Data[1] >> 4));
            Params.Add("BankA1", (long)(Data[1] & 0xF));
            Params.Add("BankA2", (long)(Data[2] >> 4));
            Params.Add("BankA3", (long)(Data[2] & 0xF));
            // Each value takes one byte at consecutive offsets 3 to 6, so the item type value here
            // is a byte, unlike the word EVT_DLITM uses for its item type.
            Params.Add("ValueT", DecodeOper(Data, 3, zlen.Z_BYTE, false));
            Params.Add("ValueA1", DecodeOper(Data, 4, zlen.Z_BYTE, false));
            Params.Add("ValueA2", DecodeOper(Data, 5, zlen.Z_BYTE, false));
            Params.Add("ValueA3", DecodeOper(Data, 6, zlen.Z_BYTE, false));
            Params.Add("Amount", (long)Data[7]);
        }

        internal override void EncodeData()
        {
            Data= new byte[Size];
            List<Byte> tmpData= new List<byte>();

            tmpData.Add((byte)OpCode);
            // Packing mirrors DecodeData: the ItemType bank goes in the high nibble and the AP1
            // bank in the low one, so 3 and 1 give 0x31.
            tmpData.Add((byte)(((byte)ItemType.bank <<4) + (byte)(AP1.bank)) );
            tmpData.Add((byte)(((byte)AP2.bank <<4) + (byte)(AP3.bank)) );
            tmpData.AddRange(EncodeOper(ItemType.address, zlen.Z_BYTE, false));
            tmpData.AddRange(EncodeOper(AP1.address, zlen.Z_BYTE, false));
            tmpData.AddRange(EncodeOper(AP2.address, zlen.Z_BYTE, false));
            tmpData.AddRange(EncodeOper(AP3.address, zlen.Z_BYTE, false));
            // Amount goes last, giving opcode, two bank bytes, four one-byte values and Amount, 8
            // bytes in all to match Size.
            tmpData.Add(Amount);

            Data= tmpData.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
}
