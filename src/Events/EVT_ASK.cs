/*
 * Handles an in-game question event as a 7-byte record: the opcode, a variable bank byte, the
 * window ID, the message ID, the first and last choice, and a one-byte variable value. DecodeData
 * splits the raw bytes into the Params dictionary under the names registered in the constructor.
 * The typed properties read and write that dictionary, EncodeData rebuilds the bytes from it, and
 * ToString renders it through a replaceable static formatter.
 */
using System;

namespace soldier.Events
{
    public class EVT_ASK : FF7EventObject
    {
        public delegate string DataToStringFunc(EVT_ASK pEvent);
        /// <summary>
        /// Shared by every instance, so assigning a new function changes what ToString returns for
        /// all EVT_ASK objects. The destination variable (index 4) is printed first, as the target
        /// of the assignment.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (EVT_ASK pEvent) =>
        {
            return String.Format("{4} = Ask( W{0}, Msg={1}, FC={2}, LC={3} )",
                    pEvent.IdWindow,
                    pEvent.IdMessage,
                    pEvent.FirstChoice,
                    pEvent.LastChoice,
                    pEvent.DecodeVariable(pEvent.Choice));
        };

        public EVT_ASK()
        {
            OpCode = eventOpCodes.EVT_ASK;
            Size = 7;

            _properties.Add("IdWindow");
            _properties.Add("IdMessage");
            _properties.Add("FirstChoice");
            _properties.Add("LastChoice");
            _properties.Add("Bank");
            _properties.Add("Value");
        }

        public byte IdWindow
        {
            get { return (byte)Params["IdWindow"]; }
            set { Params["IdWindow"] = value; }
        }
        public byte IdMessage
        {
            get { return (byte)Params["IdMessage"]; }
            set { Params["IdMessage"] = value; }
        }
        public byte FirstChoice
        {
            get { return (byte)Params["FirstChoice"]; }
            set { Params["FirstChoice"] = value; }
        }
        public byte LastChoice
        {
            get { return (byte)Params["LastChoice"]; }
            set { Params["LastChoice"] = value; }
        }

        public StrVariables Choice
        {
            // Combines the separate Bank and Value entries into one variable reference; the two
            // keys are always filled together by DecodeData.
            get { return new StrVariables((eventBanks)Params["Bank"], (long)Params["Value"]); }
            set { Params["Bank"] = (ushort)value.bank; Params["Value"] = (ushort)(value.address); }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            // The bank sits in byte 1 while its value is the last byte, 6, so the choice
            // variable's two halves are not next to each other in the record.
            Params.Add("Bank", (long)Data[1]);
            Params.Add("Value", DecodeOper(Data, 0x6, zlen.Z_BYTE));
            Params.Add("IdWindow", (long)Data[2]);
            Params.Add("IdMessage", (long)Data[3]);
            Params.Add("FirstChoice", (long)Data[4]);
            Params.Add("LastChoice", (long)Data[5]);
        }

        internal override void EncodeData()
        {
            // Initialize the buffer in which to store event data
            Data = new byte[Size];

            Data[0] = (byte)OpCode;
            Data[1] = (byte)Params["Bank"];
            Data[2] = (byte)Params["IdWindow"];
            Data[3] = (byte)Params["IdMessage"];
            Data[4] = (byte)Params["FirstChoice"];
            Data[5] = (byte)Params["LastChoice"];
            // Only the first byte of the encoded operand is kept, matching the single Z_BYTE slot
            // read back by DecodeData at offset 6.
            Data[6] = EncodeOper((long)Params["Value"], zlen.Z_BYTE)[0];
        }

        /// <summary>
        /// Exposes the inherited CheckProperties under a lowercase name for callers inside the
        /// assembly.
        /// </summary>
        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
