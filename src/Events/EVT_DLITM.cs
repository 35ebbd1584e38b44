/*
 * Handles a 5-byte opcode with two variable operands, an item type and an amount, each a bank plus
 * a value. Both banks share byte 1, with the type bank in the high four bits and the amount bank
 * in the low four. The type value is a word at offset 2 and the amount value is a byte at offset
 * 4. DecodeData splits these into Params, the properties regroup them, and EncodeData packs them
 * back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    public class EVT_DLITM : FF7EventObject
    {
        public EVT_DLITM()
        {
            OpCode = eventOpCodes.EVT_DLITM;
            Size = 5;

            //Ajout des proprietes modifiables
            _properties.Add("BankT");
            _properties.Add("BankA");
            _properties.Add("ValueT");
            _properties.Add("ValueA");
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
        public StrVariables Amount
        {
            get { return new StrVariables((eventBanks)(int)Params["BankA"], Params["ValueA"]); }
            set 
            {
                Params["BankA"] = (long)(ushort)value.bank; 
                Params["ValueA"] = (long)(ushort)value.address; 
            }
        }
        //gestion des donnees
        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("BankT", (long)(Data[1] >> 4));
            Params.Add("BankA", (long)(Data[1] & 0xF));
            Params.Add("ValueT", DecodeOper(Data, 2, zlen.Z_WORD, false));
            Params.Add("ValueA", DecodeOper(Data, 4, zlen.Z_BYTE, false));
        }

        internal override void EncodeData()
        {
            Data= new byte[Size];
            List<Byte> tmpData= new List<byte>();

            tmpData.Add((byte)OpCode);
            // Worked example: type bank 2 and amount bank 5 give (2<<4)+5 = 0x25; each bank must
            // fit in four bits, or the amount bank carries into the type nibble.
            tmpData.Add((byte)(((byte)ItemType.bank <<4) + (byte)(Amount.bank)) );
            tmpData.AddRange(EncodeOper(ItemType.address, zlen.Z_WORD, false));
            tmpData.AddRange(EncodeOper(Amount.address, zlen.Z_BYTE, false));

            Data= tmpData.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
}
