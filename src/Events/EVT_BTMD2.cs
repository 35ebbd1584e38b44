/*
 * Models a five-byte battle-mode event whose payload is one 32-bit flag word, kept in Params under
 * "BattleProperties". DecodeData reads the word from bytes 1–4. The boolean properties each read
 * and rewrite one bit of it, and EncodeData writes it back after the opcode. Several flags are
 * stored inverted, so a clear bit reads as true. The getters index the key directly, so they
 * assume DecodeData or a setter has already added it.
 */
using System;

namespace soldier.Events
{
    public class EVT_BTMD2 : FF7EventObject
    {
        public EVT_BTMD2()
        {
            this.OpCode = eventOpCodes.EVT_BTMD2;
            this.Size = 5;

            _properties.Add("BattleProperties");
        }

        #region BattleProperties

        public bool DisplayResultScreen
        {
            // This flag is inverted: a set bit 0x80 reads as false. For example, a word of 0x80
            // returns false here.
            get { return ((this.Params["BattleProperties"] & 0x80) == 0); }
            // Every setter follows the same pattern. It clears its own bit if the word exists, or
            // starts from zero if it doesn't, and then adds the bit back when needed. Adding after
            // clearing acts as a bitwise OR, so all other flags keep their values.
            set
            {
                if (this.Params.ContainsKey("BattleProperties"))
                    this.Params["BattleProperties"] &= 0xFFFFFF7F;
                else
                    this.Params["BattleProperties"] = 0x0;
                this.Params["BattleProperties"] += (value ? 0 : 0x80);
            }
        }
        public bool BattleInArena
        {
            // Unlike the flag above, 0x40 is not inverted: a set bit reads as true.
            get { return ((this.Params["BattleProperties"] & 0x40) != 0); }
            set
            {
                if (this.Params.ContainsKey("BattleProperties"))
                    this.Params["BattleProperties"] &= 0xFFFFFFBF;
                else
                    this.Params["BattleProperties"] = 0x0;
                this.Params["BattleProperties"] += (value ? 0x40 : 0);
            }
        }
        public bool PlayVictoryMusic
        {
            get { return ((this.Params["BattleProperties"] & 0x20) == 0); }
            set
            {
                if (this.Params.ContainsKey("BattleProperties"))
                    this.Params["BattleProperties"] &= 0xFFFFFFDF;
                else
                    this.Params["BattleProperties"] = 0x0;
                this.Params["BattleProperties"] += (value ? 0 : 0x20);
            }
        }
        public bool AllowEscape
        {
            get { return ((this.Params["BattleProperties"] & 0x08) == 0); }
            set
            {
                if (this.Params.ContainsKey("BattleProperties"))
                    this.Params["BattleProperties"] &= 0xFFFFFFF7;
                else
                    this.Params["BattleProperties"] = 0x0;
                this.Params["BattleProperties"] += (value ? 0 : 0x08);
            }
        }
        public bool PreemptiveAttack
        {
            get { return ((this.Params["BattleProperties"] & 0x04) != 0); }
            set
            {
                if (this.Params.ContainsKey("BattleProperties"))
                    this.Params["BattleProperties"] &= 0xFFFFFFFB;
                else
                    this.Params["BattleProperties"] = 0x0;
                this.Params["BattleProperties"] += (value ? 0x04 : 0);
            }
        }
        public bool TimedBattle
        {
            get { return ((this.Params["BattleProperties"] & 0x02) != 0); }
            set
            {
                if (this.Params.ContainsKey("BattleProperties"))
                    this.Params["BattleProperties"] &= 0xFFFFFFFD;
                else
                    this.Params["BattleProperties"] = 0x0;
                this.Params["BattleProperties"] += (value ? 0x02 : 0);
            }
        }
        public bool PlayVictoryAnimation
        {
            get { return ((this.Params["BattleProperties"] & 0x100) == 0); }
            set
            {
                if (this.Params.ContainsKey("BattleProperties"))
                    this.Params["BattleProperties"] &= 0xFFFFFEFF;
                else
                    this.Params["BattleProperties"] = 0x0;
                this.Params["BattleProperties"] += (value ? 0 : 0x100);
            }
        }
        public bool EnableGameover
        {
            // Bit 0x800000 sits in the third byte of the word. Like bits 0x80, 0x20, 0x08 and
            // 0x100, it is inverted, so a clear bit reads as true.
            get { return ((this.Params["BattleProperties"] & 0x800000) == 0); }
            set
            {
                if (this.Params.ContainsKey("BattleProperties"))
                    this.Params["BattleProperties"] &= 0xFF7FFFFF;
                else
                    this.Params["BattleProperties"] = 0x0;
                this.Params["BattleProperties"] += (value ? 0 : 0x800000);
            }
        }

        #endregion

        internal override void DecodeData()
        {
            this.Params.Clear();
            // Reads the four bytes after the opcode with BitConverter. Byte order therefore
            // follows the host, which puts the low byte first on little-endian machines.
            this.Params.Add("BattleProperties", BitConverter.ToUInt32(this.Data, 1));
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            this.Data[0] = (byte)this.OpCode;
            // Writes the same four bytes back in BitConverter order, mirroring DecodeData. For
            // example, a word of 0x00800080 becomes 80 00 80 00 on a little-endian host.
            this.Data[1] = (byte)BitConverter.GetBytes(this.Params["BattleProperties"])[0];
            this.Data[2] = (byte)BitConverter.GetBytes(this.Params["BattleProperties"])[1];
            this.Data[3] = (byte)BitConverter.GetBytes(this.Params["BattleProperties"])[2];
            this.Data[4] = (byte)BitConverter.GetBytes(this.Params["BattleProperties"])[3];
        }

        #region Functions needed by the Script Engine
        /// <summary>
        /// Internal forwarder to the inherited CheckProperties, for callers that use this
        /// lower-case name.
        /// </summary>
        internal void checkProperties()
        {
            this.CheckProperties();
        }
        #endregion
    }
}
