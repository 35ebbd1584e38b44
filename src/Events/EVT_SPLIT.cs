/*
 * Reads and writes a fifteen-byte event with two sets of X, Y and direction operands plus a speed
 * byte. DecodeData unpacks the raw Data into Params under thirteen named keys, the typed
 * properties read and write those same keys, and EncodeData rebuilds the bytes from the
 * properties. Each operand pairs a four-bit bank with a value stored after the three bank bytes.
 */
using System.Collections.Generic;

namespace soldier.Events
{
    public class EVT_SPLIT : FF7EventObject
    {
        public EVT_SPLIT()
        {
            OpCode = eventOpCodes.EVT_SPLIT;
            Size = 15;


            // These names are the exact keys that DecodeData adds to Params and the properties
            // index, so renaming one means changing it in all three places.
            _properties.Add("BankXA");
            _properties.Add("BankYA");
            _properties.Add("BankDA");

            _properties.Add("BankXB");
            _properties.Add("BankYB");
            _properties.Add("BankDB");

            _properties.Add("ValueXA");
            _properties.Add("ValueYA");
            _properties.Add("ValueDA");

            _properties.Add("ValueXB");
            _properties.Add("ValueYB");
            _properties.Add("ValueDB");

            _properties.Add("Speed");
        }

        /// <summary>
        /// Each get builds a fresh StrVariables from the bank and value keys, so changing the
        /// returned object alone does not alter Params; assign the property to store a change.
        /// </summary>
        public StrVariables FirstX
        {
            get
            {
                return new StrVariables((eventBanks)Params["BankXA"], Params["ValueXA"]);
            }
            set
            {
                Params["BankXA"] = (ushort)value.bank;
                Params["ValueXA"] = (short)value.address;

            }
        }

        public StrVariables FirstY
        {
            get
            {
                return new StrVariables((eventBanks)Params["BankYA"], Params["ValueYA"]);
            }
            set
            {
                Params["BankYA"] = (ushort)value.bank;
                Params["ValueYA"] = (short)value.address;
            }
        }

        public StrVariables FirstDir
        {
            get
            {
                return new StrVariables((eventBanks)Params["BankDA"], Params["ValueDA"]);
            }
            set
            {

                Params["BankDA"] = (ushort)value.bank;
                Params["ValueDA"] = (ushort)value.address;
            }
        }

        public StrVariables SecondX
        {
            get
            {
                return new StrVariables((eventBanks)Params["BankXB"], Params["ValueXB"]);
            }
            set
            {
                Params["BankXB"] = (ushort)value.bank;
                Params["ValueXB"] = (short)value.address;

            }
        }

        public StrVariables SecondY
        {
            get
            {
                return new StrVariables((eventBanks)Params["BankYB"], Params["ValueYB"]);
            }
            set
            {
                Params["BankYB"] = (ushort)value.bank;
                Params["ValueYB"] = (short)value.address;
            }
        }

        public StrVariables SecondDir
        {
            get
            {
                return new StrVariables((eventBanks)Params["BankDB"], Params["ValueDB"]);
            }
            set
            {
                Params["BankDB"] = (ushort)value.bank;
                Params["ValueDB"] = (ushort)value.address;
            }
        }

        public byte Speed
        {
            get
            {
                return (byte)Params["Speed"];
            }
            set
            {
                Params["Speed"] = value;
            }
        }

        internal override void DecodeData()
        {
            Params.Clear();

            // The high nibble holds the first bank and the low nibble the second; for example, a
            // Data[1] of 0x35 gives BankXA 3 and BankYA 5.
            Params.Add("BankXA", (Data[1] >> 0x4));
            Params.Add("BankYA", (Data[1] & 0xF));
            Params.Add("BankDA", (Data[2] >> 0x4));

            Params.Add("BankXB", (Data[2] & 0xF));
            Params.Add("BankYB", (Data[3] >> 0x4));
            Params.Add("BankDB", (Data[3] & 0xF));

            // X and Y values take two bytes and directions one, which places them at offsets 4, 6,
            // 8, 9, 11 and 13, with Speed last at 14.
            Params.Add("ValueXA", DecodeOper(Data, 4, zlen.Z_WORD, true));
            Params.Add("ValueYA", DecodeOper(Data, 6, zlen.Z_WORD, true));
            Params.Add("ValueDA", DecodeOper(Data, 8, zlen.Z_BYTE, false));

            Params.Add("ValueXB", DecodeOper(Data, 9, zlen.Z_WORD, true));
            Params.Add("ValueYB", DecodeOper(Data, 11, zlen.Z_WORD, true));
            Params.Add("ValueDB", DecodeOper(Data, 13, zlen.Z_BYTE, false));

            Params.Add("Speed", (long)Data[14]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];

            List<byte> mb = new List<byte>();

            // Bytes are appended in exactly the order DecodeData reads them: the opcode first,
            // then the three packed bank bytes pairing XA/YA, DA/XB and YB/DB.
            mb.Add((byte)OpCode);

            // Shifting the first bank left by four and adding the second repacks the nibbles, so
            // banks 3 and 5 give 0x35.
            mb.Add((byte)(((byte)FirstX.bank << 0x4) + (int)FirstY.bank));
            mb.Add((byte)(((byte)FirstDir.bank << 0x4) + (int)SecondX.bank));
            mb.Add((byte)(((byte)SecondY.bank << 0x4) + (int)SecondDir.bank));


            // Widths and flags match the DecodeOper calls, so a decoded event re-encodes to the
            // same layout.
            mb.AddRange(EncodeOper(FirstX.address, zlen.Z_WORD, true));
            mb.AddRange(EncodeOper(FirstY.address, zlen.Z_WORD, true));
            mb.AddRange(EncodeOper(FirstDir.address, zlen.Z_BYTE, false));

            mb.AddRange(EncodeOper(SecondX.address, zlen.Z_WORD, true));
            mb.AddRange(EncodeOper(SecondY.address, zlen.Z_WORD, true));
            mb.AddRange(EncodeOper(SecondDir.address, zlen.Z_BYTE, false));

            mb.Add(Speed);

            Data = mb.ToArray();
        }

        /// <summary>
        /// Forwards to the base class check without adding any checks of its own.
        /// </summary>
        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
