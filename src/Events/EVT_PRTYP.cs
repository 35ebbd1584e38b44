/*
 * Handles a 2-byte opcode naming one character to add to the party, stored in Params under
 * "Character" as a long. CharacterID converts it to and from eventPartyCharactersID through int
 * and byte. DecodeData reads it from byte 1, EncodeData writes it back, and ToString prints the
 * enum name through a replaceable formatter.
 */
using System;

namespace soldier.Events
{
    public class EVT_PRTYP : FF7EventObject
    {
        public EVT_PRTYP()
        {
            OpCode = eventOpCodes.EVT_PRTYP;
            Size = 2;

            //Ajout des proprietes modifiables
            _properties.Add("Character");
        }

        //Les methodes de gestion des proprietes

        public eventPartyCharactersID CharacterID
        {
            get { return (eventPartyCharactersID)(int)Params["Character"]; }
            // Casting through byte keeps only the low eight bits, the width of the encoded field.
            set { Params["Character"]= (long)(byte)(int)value; }
        }

        //gestion des donnees
        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("Character", (long)Data[1]);
        }

        internal override void EncodeData()
        {
            Data= new byte[Size];
            Data[0]= (byte)OpCode;
            Data[1]= (byte)CharacterID;
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        public delegate string DataToStringFunc(EVT_PRTYP pEvent);
        public static DataToStringFunc DataToStringPrototype =
            delegate(EVT_PRTYP pEvent)
            {
                return String.Format("AddToParty( {0} )", pEvent.CharacterID);
            };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
