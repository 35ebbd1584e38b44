/*
 * Event instruction with opcode EVT_GWCOL, 7 bytes long, carrying four variable references named
 * Corner, Red, Green and Blue. DecodeData splits two bytes into four 4-bit banks and reads four
 * one-byte operands into Params. The properties rebuild StrVariables values from Params, and
 * EncodeData packs them back into the same layout.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_GWCOL : FF7EventObject
    {
        public EVT_GWCOL()
        {
            OpCode = eventOpCodes.EVT_GWCOL;
            Size = 7;
            _properties.Add("BankCorner");
            _properties.Add("BankRed");
            _properties.Add("BankGreen");
            _properties.Add("BankBlue");
            
            _properties.Add("ValueCorner");
            _properties.Add("ValueRed");
            _properties.Add("ValueGreen");
            _properties.Add("ValueBlue");
        }

        /// <summary>
        /// The setters narrow bank and address through ushort, so a value of -1 is stored as 65535.
        /// </summary>
        public StrVariables Corner
        {
            get { return new StrVariables((eventBanks)(int)Params["BankCorner"], (long)Params["ValueCorner"]); }
            set
            {
                Params["BankCorner"] = (long)(ushort)value.bank;
                Params["ValueCorner"] = (long)(ushort)value.address;
            }
        }

        public StrVariables Red
        {
            get { return new StrVariables((eventBanks)(int)Params["BankRed"], Params["ValueRed"]); }
            set
            {
                Params["BankRed"] = (long)(ushort)(int)value.bank;
                Params["ValueRed"] = (long)(ushort)value.address;
            }
        }
        public StrVariables Green
        {
            get { return new StrVariables((eventBanks)(long)Params["BankGreen"], (long)Params["ValueGreen"]); }
            set
            {
                Params["BankGreen"] = (long)(ushort)(int)value.bank;
                Params["ValueGreen"] = (long)(ushort)value.address;
            }
        }
        public StrVariables Blue
        {
            get { return new StrVariables((eventBanks)(int)Params["BankBlue"], (long)Params["ValueBlue"]); }
            set
            {
                Params["BankBlue"] = (long)(ushort)(int)value.bank;
                Params["ValueBlue"] = (long)(ushort)value.address;
            }
        }

        /// <summary>
        /// Layout: byte 0 is the opcode, byte 1 holds the Corner bank in its high nibble and the
        /// Red bank in its low nibble, byte 2 holds Green and Blue the same way, and bytes 3 to 6
        /// are the four operands. Example: byte 1 = 0x35 gives Corner bank 3 and Red bank 5.
        /// </summary>
        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("BankCorner", (long)(Data[1] >> 4));
            Params.Add("BankRed", (long)(Data[1] & 0x0f));
            Params.Add("BankGreen", (long)(Data[2] >> 4));
            Params.Add("BankBlue", (long)(Data[2] & 0x0f));
            Params.Add("ValueCorner", DecodeOper(Data, 3, zlen.Z_BYTE, false));
            Params.Add("ValueRed", DecodeOper(Data, 4, zlen.Z_BYTE, false));
            Params.Add("ValueGreen", DecodeOper(Data, 5, zlen.Z_BYTE, false));
            Params.Add("ValueBlue", DecodeOper(Data, 6, zlen.Z_BYTE, false));
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> list = new List<byte>();
            list.Add((byte)OpCode);
            // Each bank must be in 0..15. The upper bank is shifted left four bits and the lower
            // one is added, so a lower bank of 16 or more would spill into the upper nibble.
            list.Add((byte)(((byte)Corner.bank << 4) + (byte)Red.bank));
            list.Add((byte)(((byte)Green.bank << 4) + (byte)Blue.bank));
            list.AddRange(EncodeOper(Corner.address, zlen.Z_BYTE, false));
            list.AddRange(EncodeOper(Red.address, zlen.Z_BYTE, false));
            list.AddRange(EncodeOper(Green.address, zlen.Z_BYTE, false));
            list.AddRange(EncodeOper(Blue.address, zlen.Z_BYTE, false));
            Data = list.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
