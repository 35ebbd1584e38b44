/*
 * Handles a 2-byte opcode carrying one switch byte, kept in Params under "Switch".
 */
using System;

namespace soldier.Events
{
    public class EVT_SOLID : FF7EventObject
    {
        public EVT_SOLID()
        {
            OpCode = eventOpCodes.EVT_SOLID;
            Size = 2;

            //Ajout des proprietes modifiables
            _properties.Add("Switch");
        }

        //Les methodes de gestion des proprietes
        public bool EnableInteractivity
        {
            // The flag is inverted: a stored 0 means interactivity is enabled, and any other value
            // means disabled, so a decoded byte such as 2 also reads as false.
            get { return Params["Switch"]== 0L; }
            set { Params["Switch"]= value ? (long)0 : (long)1; }
        }

        //gestion des donnees
        internal override void DecodeData()
        {
            Params.Clear();

            Params.Add("Switch", (long)Data[1]);
        }

        internal override void EncodeData()
        {
            Data= new byte[Size];
            Data[0]= (byte)OpCode;
            // The raw switch value is written back rather than the bool, so a decoded 2 survives a
            // round trip instead of becoming 1.
            Data[1]= (byte)Params["Switch"];
        }

        internal void checkProperties()
        {
            CheckProperties();
        }

        public delegate string DataToStringFunc(EVT_SOLID pEvent);
        public static DataToStringFunc DataToStringPrototype =
            delegate(EVT_SOLID pEvent)
            {
                return String.Format("MakeItSolid( {0} )", pEvent.EnableInteractivity);
            };

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
