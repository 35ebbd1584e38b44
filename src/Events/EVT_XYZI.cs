using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    /// <summary>
    /// Define un EVENTO XYZI que coloca un objeto en una posición X, Y, Z y un triángulo.
    /// </summary>
    public class EVT_XYZI : FF7EventObject
    {
        /// <summary>
        /// Instancia un Evento EVT_XYZI.
        /// </summary>
        public EVT_XYZI()
            : base()
        {
            //Asignaciones por defecto.
            OpCode = eventOpCodes.EVT_XYZI;
            // Size 11 is the opcode, two bank-nibble bytes, and four 2-byte values.
            Size = 11;

            //Creacion de Propiedades.

            //ahora añadir TODAS, funciona correctamente la regeneracion parametrica de bytes puro.
            //Add parameters' names.
            _properties.Add("BankX");
            _properties.Add("BankY");
            _properties.Add("BankZ");
            _properties.Add("BankI");

            _properties.Add("ValueX");
            _properties.Add("ValueY");
            _properties.Add("ValueZ");
            _properties.Add("ValueI");
        }

        /// <summary>
        /// Define la Propiedad "BankX" - "ValueX".
        /// </summary>
        public StrVariables X
        {
            // The bank chooses how the value is read, and the value is the address or literal.
            // Both keys must already exist in Params.
            get { return new StrVariables((eventBanks)Params["BankX"], Params["ValueX"]); }
            set
            {
                Params["BankX"] = (ushort)value.bank;
                Params["ValueX"] = value.address;
            }
        }
        /// <summary>
        /// Define la Propiedad "BankY" - "ValueY".
        /// </summary>
        public StrVariables Y
        {
            get { return new StrVariables((eventBanks)Params["BankY"], Params["ValueY"]); }
            set
            {
                Params["BankY"] = (ushort)value.bank;
                Params["ValueY"] = value.address;
            }
        }
        /// <summary>
        /// Define la Propiedad "BankZ" - "ValueZ".
        /// </summary>
        public StrVariables Z
        {
            get { return new StrVariables((eventBanks)Params["BankZ"], Params["ValueZ"]); }
            set
            {
                Params["BankZ"] = (ushort)value.bank;
                Params["ValueZ"] = value.address;
            }
        }
        /// <summary>
        /// Define la Propiedad "BankI" - "ValueI".
        /// </summary>
        public StrVariables TriangleId
        {
            get { return new StrVariables((eventBanks)Params["BankI"], Params["ValueI"]); }
            set
            {
                Params["BankI"] = (ushort)value.bank;
                Params["ValueI"] = value.address;
            }
        }
        /// <summary>
        /// Decodifica el evento.
        /// </summary>
        internal override void DecodeData()
        {
            Params.Clear();

            // Each of bytes 1 and 2 holds two 4-bit banks, with the high nibble first. For
            // example, 0x52 gives BankX 5 and BankY 2.
            Params.Add("BankX", Data[1] >> 4);
            Params.Add("BankY", Data[1] & 0xf);
            Params.Add("BankZ", Data[2] >> 4);
            Params.Add("BankI", Data[2] & 0xf);

            // The values start at byte 3 and each takes a word. The fourth operand is passed false
            // where X, Y and Z pass true, and encoding keeps the same flag for each one.
            Params.Add("ValueX", DecodeOper(Data, 3, zlen.Z_WORD, true));
            Params.Add("ValueY", DecodeOper(Data, 5, zlen.Z_WORD, true));
            Params.Add("ValueZ", DecodeOper(Data, 7, zlen.Z_WORD, true));
            Params.Add("ValueI", DecodeOper(Data, 9, zlen.Z_WORD, false));
        }
        /// <summary>
        /// Codifica el evento.
        /// </summary>
        internal override void EncodeData()
        {
            //Calcular tamanyo del evento.
            Data = new byte[Size];

            // The bytes are built in a list and then replace the array allocated above. The final
            // length depends on what EncodeOper returns.
            List<byte> bdata = new List<byte>();

            //OpCode.
            bdata.Add((byte)OpCode);

            // Each bank is shifted into the high nibble and added to the low one. This is correct
            // only while both banks are below 16.
            bdata.Add((byte)(((byte)X.bank << 4) + (byte)Y.bank));
            bdata.Add((byte)(((byte)Z.bank << 4) + (byte)TriangleId.bank));

            bdata.AddRange(EncodeOper(X.address, zlen.Z_WORD, true));
            bdata.AddRange(EncodeOper(Y.address, zlen.Z_WORD, true));
            bdata.AddRange(EncodeOper(Z.address, zlen.Z_WORD, true));
            bdata.AddRange(EncodeOper(TriangleId.address, zlen.Z_WORD, false));

            Data = bdata.ToArray();
        }
        /// <summary>
        /// Implementa el Property Data Binding.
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
        public delegate string DataToStringFunc(EVT_XYZI pEvent);
        /// <summary>
        /// Static delegate that defines the method to convert an event to its string description.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                // Each coordinate is shown through DecodeVariable, so its bank decides how the
                // value is printed.
                return String.Format("PlaceObjectAt( X={0}, Y={1}, Z={2}, TriangleID={3} )",
                    pEvent.DecodeVariable(pEvent.X),
                    pEvent.DecodeVariable(pEvent.Y),
                    pEvent.DecodeVariable(pEvent.Z),
                    pEvent.DecodeVariable(pEvent.TriangleId));
            };
    }
}
