/*
 * Handles a 4-byte opcode with a party member byte and a direction operand made of a bank plus a
 * one-byte value. The byte order is opcode, bank, party member, value, so the party byte sits
 * between the bank and the value it belongs with. DecodeData and EncodeData both use that order,
 * and the properties read and write Params in between.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    public class EVT_PGTDR : FF7EventObject
    {
        public EVT_PGTDR()
        {
            OpCode = eventOpCodes.EVT_PGTDR;
            Size = 4;

            //Ajout des proprietes modifiables
            _properties.Add("Bank");
            _properties.Add("Value");
            _properties.Add("Party");
        }

        //Les methodes de gestion des proprietes
        public eventPartyMembersID PartyMember
        {
            get { return (eventPartyMembersID)(int)Params["Party"]; }
            set
            {
                Params["Party"] = (long)(byte)(int)value;
            }
        }
        public StrVariables Direction
        {
            get { return new StrVariables((eventBanks)(int)Params["Bank"], Params["Value"]); }
            set 
            {
                Params["Bank"] = (long)(ushort)value.bank; 
                Params["Value"] = (long)(short)value.address; 
            }
        }

        //gestion des donnees
        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("Bank", (long)Data[1]);
            Params.Add("Party", (long)Data[2]);
            Params.Add("Value", DecodeOper(Data, 3, zlen.Z_BYTE, false));
        }

        internal override void EncodeData()
        {
            Data= new byte[Size];
            List<Byte> tmpData= new List<byte>();

            tmpData.Add((byte)OpCode);
            tmpData.Add((byte)Direction.bank);
            // The party byte is read straight from Params rather than through PartyMember, which
            // yields the same stored value.
            tmpData.Add((byte) Params["Party"]);

            tmpData.AddRange(EncodeOper(Direction.address, zlen.Z_BYTE, false));

            Data= tmpData.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
}
