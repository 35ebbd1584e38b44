using System;

namespace soldier.Events
{
    /// <summary>
    /// Four-byte addition. Destination, Source and the byte handling come from EVT_OPEB; this class
    /// sets only the opcode, size and text form.
    /// </summary>
    public class EVT_PLUS : EVT_OPEB
    {
        /// <summary>Delegate function type for the Event's parameters parser procedure</summary>
        public delegate String DataToStringFunc(EVT_PLUS pEvent);
        /// <summary>Default procedure to serialize an Event to a string</summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_PLUS pEvent)
        {
            // Prints as an in-place sum, with both sides passed through DecodeVariable.
            return String.Format("{0} += {1}", 
                    pEvent.DecodeVariable(pEvent.Destination), 
                    pEvent.DecodeVariable(pEvent.Source)
                );
        };
        
        public EVT_PLUS()
        { 
            this.OpCode = eventOpCodes.EVT_PLUS;
            this.Size = 4;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
