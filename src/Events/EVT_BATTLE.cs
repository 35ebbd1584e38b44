/*
 * Holds a 4-byte battle opcode whose single argument is a bank plus a 16-bit value, kept in the
 * inherited Params dictionary under "Bank" and "Value". DecodeData fills Params from Data,
 * BattleId reads and writes those two entries, and EncodeData rebuilds Data from them. Params must
 * be filled by a decode or by setting BattleId before the property is read or the opcode encoded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    public class EVT_BATTLE : FF7EventObject
    {
        public EVT_BATTLE()
        {
            OpCode = eventOpCodes.EVT_BATTLE;
            Size = 4;

            //Ajout des proprietes modifiables
            _properties.Add("Bank");
            _properties.Add("Value");
        }

        //Les methodes de gestion des proprietes
        public StrVariables BattleId
        {
            get { return new StrVariables((eventBanks)(int)Params["Bank"], Params["Value"]); }
            set 
            {
                // Casting through ushort keeps only the low 16 bits before the value is stored as
                // a long.
                Params["Bank"] = (long)(ushort)value.bank; 
                Params["Value"] = (long)(ushort)value.address; 
            }
        }

        //gestion des donnees
        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("Bank", (long)Data[1]);
            Params.Add("Value", DecodeOper(Data, 2, zlen.Z_WORD, false));
        }

        internal override void EncodeData()
        {
            Data= new byte[Size];
            List<Byte> tmpData= new List<byte>();

            tmpData.Add((byte)OpCode);
            tmpData.Add((byte)BattleId.bank);
            // Layout is opcode, bank byte, then the value as a word from offset 2, the same
            // offsets DecodeData reads, for the 4 bytes given by Size.
            tmpData.AddRange(EncodeOper(BattleId.address, zlen.Z_WORD, false));

            Data= tmpData.ToArray();
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        public delegate string DataToStringFunc(EVT_BATTLE pEvent);
        public static DataToStringFunc DataToStringPrototype =
            delegate(EVT_BATTLE pEvent)
            {
                return String.Format("StartBattle( {0} )", pEvent.DecodeVariable(pEvent.BattleId));
            };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
