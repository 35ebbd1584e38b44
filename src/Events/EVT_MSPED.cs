/*
 * Event instruction with opcode EVT_MSPED, 4 bytes long: an opcode, a bank byte and a two-byte
 * speed operand. DecodeData loads BankS and ValueS into Params, and Speed wraps them as a
 * StrVariables. EncodeData writes them back, and ToString renders SetMoveSpeed(...) through a
 * replaceable static delegate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace soldier.Events
{
    public class EVT_MSPED : FF7EventObject
    {
        public EVT_MSPED()
        {
            OpCode = eventOpCodes.EVT_MSPED;
            Size = 4;
            _properties.Add("BankS");
            _properties.Add("ValueS");
        }

        /// <summary>
        /// Unlike the bank, the address is stored without a ushort cast, so negative values are
        /// kept as they are.
        /// </summary>
        public StrVariables Speed
        {
            get { return new StrVariables((eventBanks)(int)Params["BankS"], (long)Params["ValueS"]); }
            set
            {
                Params["BankS"] = (long)(ushort)(int)value.bank;
                Params["ValueS"] = value.address;
            }
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("BankS", (long)Data[1]);
            Params.Add("ValueS", DecodeOper(Data, 2, zlen.Z_WORD, false));
        }
        /// <summary>
        /// The bank goes out as one whole byte at offset 1, with the speed operand after it.
        /// </summary>
        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> list = new List<byte>();
            list.Add((byte)OpCode);
            list.Add((byte)Speed.bank);
            list.AddRange(EncodeOper(Speed.address, zlen.Z_WORD, false));
            Data = list.ToArray();
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
        public override string ToString()
        {
            return DataToStringPrototype.Invoke(this);
        }
        
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_MSPED pEvent)
        {
            return String.Format("SetMoveSpeed( {0} )", pEvent.DecodeVariable(pEvent.Speed));
        };
        public delegate string DataToStringFunc(EVT_MSPED pEvent);
    }
}
