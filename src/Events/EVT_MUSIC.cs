/*
 * Handles a 2-byte opcode whose only argument is a music number, stored in Params under "Music".
 * DecodeData reads it from byte 1, MusicID exposes it, and EncodeData writes the opcode and that
 * byte back.
 */
using System;

namespace soldier.Events
{
    public class EVT_MUSIC : FF7EventObject
    {
        public EVT_MUSIC()
        {
            OpCode = eventOpCodes.EVT_MUSIC;
            Size = 2;

            //Ajout des proprietes modifiables
            _properties.Add("Music");
        }

        //Les methodes de gestion des proprietes
        public byte MusicID
        {
            // The stored long is narrowed to a byte, the width of the single byte the opcode
            // carries.
            get { return (byte)Params["Music"]; }
            set { Params["Music"]= (long)value; }
        }

        //gestion des donnees
        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("Music", (long)Data[1]);
        }

        internal override void EncodeData()
        {
            // Data is rebuilt from scratch at Size bytes, so its earlier contents are discarded.
            Data= new byte[Size];
            Data[0]= (byte)OpCode;
            Data[1]= MusicID;
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        public delegate string DataToStringFunc(EVT_MUSIC pEvent);
        public static DataToStringFunc DataToStringPrototype =
            delegate(EVT_MUSIC pEvent)
            {
                return String.Format("PlayMusic( {0} )", pEvent.MusicID);
            };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
