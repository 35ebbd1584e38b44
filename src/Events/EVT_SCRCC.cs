using System;

namespace soldier.Events
{
    /// <summary>
    /// Define un EVENTO que desplaza la pantalla hasta el personaje jugable.
    /// (Normalmente 1 byte tiene ya todos los datos el evento).
    /// </summary>
    public class EVT_SCRCC : FF7EventObject
    {
        /// <summary>
        /// Instancia un Evento EVT_SCRCC.
        /// </summary>
        public EVT_SCRCC()
            : base()
        {
            //Asignaciones por defecto.
            OpCode = eventOpCodes.EVT_SCRCC;
            // The event is only the opcode byte and carries no parameters. It therefore has no
            // decode or encode overrides and no property names.
            Size = 1;
            //No tiene Parámetros.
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
        public delegate string DataToStringFunc(EVT_SCRCC pEvent);
        /// <summary>
        /// Static delegate that defines the method to convert an event to its string description.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                // The text is fixed because there is nothing to show except the opcode.
                return String.Format("ScrollToPlayableCharacter()");
            };
    }
}
