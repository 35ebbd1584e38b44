using System;

namespace soldier.Events
{
    /// <summary>
    /// Defines an EVT_INC2 event.
    /// </summary>
    public class EVT_INC2 : EVT_OPE2B
    {
        /// <summary>
        /// Instantiates an event of type EVT_INC2.
        /// </summary>
        public EVT_INC2()
            : base()
        {
            //Standard values.
            OpCode = eventOpCodes.EVT_INC2;
            // Size 3 is the opcode plus the two bytes laid out by EVT_OPE2B. This class changes
            // only the opcode and the text.
            Size = 3;
        }

        /// <summary>
        /// Convierte el evento en cadena fácilmente legible por seres humanos.
        /// </summary>
        /// <returns>Cadena con descripción del evento.</returns>
        public override string ToString()
        {
            return DataToStringPrototype(this);
        }

        /// <summary>
        /// Defines a function prototype type DataToStringFunc.
        /// </summary>
        /// <param name="pEvent">The source event to convert.</param>
        /// <returns>The string description of the event.</returns>
        public delegate string DataToStringFunc(EVT_INC2 pEvent);
        /// <summary>
        /// Static delegate that defines the method to convert an event to its string description.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) => 
            {
                // The listing shows only Destination, formatted through DecodeVariable for its
                // bank, followed by "++".
                return String.Format("{0}++",
                    pEvent.DecodeVariable(pEvent.Destination));
            };
    }
}
