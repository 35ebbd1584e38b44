/*
 * Base for animation events whose operands are two plain bytes kept in Params: an animation number
 * at byte 1 and a speed at byte 2. Subclasses set OpCode and Size, and Size must be at least 3 for
 * EncodeData to write byte 2. dataToString fills a caller's pattern with {0} as Animation and {1}
 * as Speed.
 */
using System;
using System.Windows.Forms;

namespace soldier.Events
{
    public class FF7EventAnim1 : FF7EventObject
    {
        public FF7EventAnim1()
        {
            _properties.Add("Animation");
            _properties.Add("Speed");
        }

        public byte Animation
        {
            get { return (byte)Params["Animation"]; }
            set { Params["Animation"] = (long)value; }
        }

        public byte Speed
        {
            get { return (byte)Params["Speed"]; }
            set { Params["Speed"] = (long)value; }
        }

        protected string dataToString(string pPattern)
        {
            return String.Format(pPattern, Animation, Speed);
        }

        internal override void DecodeData()
        {
            Params.Clear();
            Params.Add("Animation", (long)Data[1]);
            Params.Add("Speed", (long)Data[2]);
        }

        internal override void EncodeData()
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            Data[1] = (byte)Params["Animation"];
            Data[2] = (byte)Params["Speed"];
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
