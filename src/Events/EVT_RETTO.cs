using System;

namespace soldier.Events
{
    /// <summary>
    /// Define un EVENTO de Fin de Script.
    /// (Normalmente 1 byte tiene ya todos los datos el evento).
    /// </summary>
    public class EVT_RETTO : FF7EventObject
    {
        /// <summary>
        /// Instancia un Evento EVT_RETTO.
        /// </summary>
        public EVT_RETTO()
            : base()
        {
            //Asignaciones por defecto.
            OpCode = eventOpCodes.EVT_RETTO;
            // Size 2 is the opcode plus one byte that packs both the script and the priority.
            Size = 2;

            //Creacion de Propiedades.
            _properties.Add("Script");
            _properties.Add("Priority");

            // This event is marked as GOSUB for flow handling.
            EventType = eventFlowTypes.GOSUB;
        }

        /// <summary>
        /// Define la propiedad "ID de Script".
        /// </summary>
        public byte ScriptId
        {
            get { return (byte)Params["Script"]; }
            set { Params["Script"] = value; }
        }
        /// <summary>
        /// Define la propiedad "Prioridad".
        /// </summary>
        public byte Priority
        {
            get { return (byte)Params["Priority"]; }
            set { Params["Priority"] = value; }
        }

        /// <summary>
        /// Decodifica los datos del evento.
        /// </summary>
        internal override void DecodeData()
        {
            Params.Clear();

            // The low 5 bits hold the script id (0 to 31) and the top 3 bits hold the priority (0
            // to 7). For example, 0x45 gives Script 5 and Priority 2.
            Params.Add("Script", Data[1] & 31);
            Params.Add("Priority", Data[1] >> 5);
        }

        /// <summary>
        /// Codifica los datos del evento.
        /// </summary>
        internal override void EncodeData()
        {
            //Calcular tamanyo del evento.
            Data = new byte[this.Size];

            Data[0] = (byte)this.OpCode;
            // This reverses the split: (2 << 5) + 5 = 0x45. The byte is correct only when ScriptId
            // is below 32 and Priority is below 8.
            Data[1] = (byte)((this.Priority << 5) + this.ScriptId);
        }

        /// <summary>
        /// Implementa el Data Binding.
        /// </summary>
        internal void checkProperties()
        {
            base.CheckProperties();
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
        public delegate string DataToStringFunc(EVT_RETTO pEvent);
        /// <summary>
        /// Static delegate that defines the method to convert an event to its string description.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                return String.Format("Exit to script {0} at priority {1}", pEvent.ScriptId, pEvent.Priority);
            };
    }
}
