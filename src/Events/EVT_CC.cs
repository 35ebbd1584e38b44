namespace soldier.Events
{
    /// <summary>
    /// Defines an event that signals the face ou look at an Entity.
    /// OpCode: 0xCC.
    /// </summary>
    public class EVT_CC : FF7EventObject
    {
        /// <summary>
        /// Instantiates an event of type =EVT_CC.
        /// </summary>
        public EVT_CC()
            : base()
        {
            //Standard values.
            OpCode = eventOpCodes.EVT_CC;
            // Size 2 is the opcode plus a single entity byte.
            Size = 2;

            //Creating Properties.
            _properties.Add("Entity");
        }

        /// <summary>
        /// Property.
        /// </summary>
        public byte EntityID
        {
            get
            {
                // This throws when Params has no "Entity" entry, for example before DecodeData has
                // run or before the setter is used.
                return (byte)Params["Entity"];
            }
            set
            {
                Params["Entity"] = value;
            }
        }

        /// <summary>
        /// Decode event.
        /// </summary>
        internal override void DecodeData()
        {
            Params.Clear();

            // Byte 1 is taken whole as the entity id.
            Params.Add("Entity", Data[1]);
        }

        /// <summary>
        /// Encode event.
        /// </summary>
        internal override void EncodeData()
        {
            //Calculate Event size.
            Data = new byte[Size];

            Data[0] = (byte)OpCode;

            // Byte 0 is the opcode and byte 1 is the entity, so the event always encodes to
            // exactly two bytes.
            Data[1] = this.EntityID;
        }

        /// <summary>
        /// Binding.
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
        public delegate string DataToStringFunc(EVT_CC pEvent);
        /// <summary>
        /// Static delegate that defines the method to convert an event to its string description.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                // This event has no special text form, so the shared default description is used.
                return pEvent.DefaultToString();
            };
    }
}
