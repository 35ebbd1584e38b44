using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier.Events
{
    /// <summary>
    /// Define un evento tipo MENU.
    /// </summary>
    public class EVT_MENU : FF7EventObject
    {
        /// <summary>
        /// Instancia un Evento EVT_MENU.
        /// </summary>
        public EVT_MENU()
        {
            //Default values.
            OpCode = eventOpCodes.EVT_MENU;
            // Size 4 is the opcode, a bank byte, the menu type byte and a one-byte value.
            Size = 4;

            //Add parameters' names.
            _properties.Add("TypeMenu");

            //ahora añadir TODAS, funciona correctamente la regeneracion parametrica de bytes puro.
            _properties.Add("Bank");
            _properties.Add("Value");
        }

        //Properties.
        /// <summary>
        /// Define la Propiedad Tipo de Menu.
        /// Se usa para diferenciar el tipo de menu que deseamos criar.
        /// </summary>
        public eventMenusID TypeMenu
        {
            get { return (eventMenusID)Params["TypeMenu"]; }
            // The menu type is stored as its byte value, so the enum has to fit in a single byte.
            set { Params["TypeMenu"] = (byte)value; }
        }
       /// <summary>
        /// Define la Propiedad "Bank" - "Value".
        /// </summary>
        public StrVariables Parameter
        {
            get { return new StrVariables((eventBanks)Params["Bank"], Params["Value"]); }
            set
            {
                Params["Bank"] = (ushort)value.bank;
                Params["Value"] = (ushort)value.address;
            }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            // The byte order is bank, then menu type, then value. Params is filled in a different
            // order, but that has no effect on the bytes.
            Params.Add("Bank", Data[1]);
            Params.Add("Value", DecodeOper(Data, 3, zlen.Z_BYTE, false));

            Params.Add("TypeMenu", Data[2]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> bdata = new List<byte>();

            bdata.Add((byte)OpCode);

            // The writes must keep the order bank, TypeMenu, value so that the bytes line up with
            // DecodeData.
            bdata.Add((byte)Parameter.bank);
            bdata.Add((byte)TypeMenu);

            // The value takes one byte, matching the Z_BYTE read that starts at byte 3.
            bdata.AddRange(EncodeOper(Parameter.address, zlen.Z_BYTE, false));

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
        public delegate string DataToStringFunc(EVT_MENU pEvent);
        /// <summary>
        /// Static delegate that defines the method to convert an event to its string description.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                    return String.Format("CallMenu( {0}, Param={1} )",
                        pEvent.TypeMenu,
                        pEvent.DecodeVariable(pEvent.Parameter));
            };
    }
}
