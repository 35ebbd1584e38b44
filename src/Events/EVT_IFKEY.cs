/*
 * Models a four-byte conditional-jump event that tests pressed buttons. Bytes 1–2 hold a 16-bit
 * button mask, high byte first, and byte 3 holds a one-byte jump distance. Each boolean property
 * reads or rewrites one bit of the mask stored in Params under "Buttons". DecodeData splits out
 * the mask and resolves the jump to a target event, and EncodeData rebuilds the bytes using
 * CalculateJump. DecodeFlow marks a forward jump placed just before the target as the ELSE branch
 * of this IF, and the text form lists every set button joined by OR.
 */
using System;

namespace soldier.Events
{
    public class EVT_IFKEY : FF7EventObjectFlow
    {
        public EVT_IFKEY()
        {
            this.OpCode = eventOpCodes.EVT_IFKEY;
            this.Size = 4;

            _properties.Add("Buttons");
            // Flags the event as a parent of type IF. These are the same markers DecodeFlow sets
            // on the jump it turns into the matching ELSE.
            this.IsParent = true;
            this.EventType = eventFlowTypes.IF;
        }

        #region ButtonProperties
        /// <summary>
        /// Bit layout of the mask: 0x0001 Assist, 0x0008 Start, 0x0010 Up, 0x0020 Right, 0x0040
        /// Down, 0x0080 Left, 0x0100 Camera, 0x0200 Target, 0x0400 PgUp, 0x0800 PgDown, 0x1000
        /// Menu, 0x2000 Ok, 0x4000 Cancel, 0x8000 Switch. Bits 0x0002 and 0x0004 have no property.
        /// </summary>
        public bool BtnStart
        {
            get { return ((this.Params["Buttons"] & 0x0008) != 0); }
            // Every button setter clears its own bit within the 16-bit mask, or starts from zero
            // when no mask is stored yet. It then adds the bit back if the value is true, which
            // leaves all other buttons unchanged.
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xFFF7;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x0008 : 0);
            }
        }
        public bool BtnUp
        {
            get { return ((this.Params["Buttons"] & 0x0010) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xFFEF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x0010 : 0);
            }
        }
        public bool BtnDown
        {
            get { return ((this.Params["Buttons"] & 0x0040) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xFFBF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x0040 : 0);
            }
        }
        public bool BtnLeft
        {
            get { return ((this.Params["Buttons"] & 0x0080) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xFF7F;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x0080 : 0);
            }
        }
        public bool BtnRight
        {
            get { return ((this.Params["Buttons"] & 0x0020) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xFFDF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x0020 : 0);
            }
        }
        public bool BtnPageUp
        {
            get { return ((this.Params["Buttons"] & 0x0400) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xFBFF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x0400 : 0);
            }
        }
        public bool BtnPageDown
        {
            get { return ((this.Params["Buttons"] & 0x0800) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xF7FF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x0800 : 0);
            }
        }
        public bool BtnMenu
        {
            get { return ((this.Params["Buttons"] & 0x1000) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xEFFF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x1000 : 0);
            }
        }
        public bool BtnOk
        {
            get { return ((this.Params["Buttons"] & 0x2000) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xDFFF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x2000 : 0);
            }
        }
        public bool BtnCancel
        {
            get { return ((this.Params["Buttons"] & 0x4000) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xBFFF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x4000 : 0);
            }
        }
        public bool BtnSwitch
        {
            get { return ((this.Params["Buttons"] & 0x8000) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0x7FFF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x8000 : 0);
            }
        }
        public bool Camera
        {
            get { return ((this.Params["Buttons"] & 0x0100) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xFEFF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x0100 : 0);
            }
        }
        public bool Assist
        {
            get { return ((this.Params["Buttons"] & 0x0001) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xFFFE;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x0001 : 0);
            }
        }
        public bool Target
        {
            get { return ((this.Params["Buttons"] & 0x0200) != 0); }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] &= 0xFDFF;
                else
                    this.Params["Buttons"] = 0x0;
                this.Params["Buttons"] += (value ? 0x0200 : 0);
            }
        }
        #endregion

        internal override void DecodeData()
        {
            this.Params.Clear();

            // Combines the two mask bytes high byte first. For example, bytes 0x20 and 0x40 give
            // 0x2040, which reads as OK plus DOWN.
            this.Params.Add("Buttons", this.Data[1] * 0x100 + this.Data[2]);

            ushort JumpIndex = this.Data[3];
            // Adds 3, the index of the jump byte inside this instruction, to the stored distance
            // before SearchTargetEvent locates the target event. A stored byte of 0x10 therefore
            // becomes 0x13.
            JumpIndex = (ushort)(JumpIndex + 3);

            SearchTargetEvent(JumpIndex, false);
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];

            this.Data[0] = (byte)this.OpCode;
            // Splits the mask back into two bytes, high byte first, the reverse of DecodeData.
            this.Data[1] = (byte)(this.Params["Buttons"] >> 8);
            this.Data[2] = (byte)(this.Params["Buttons"] & 0xFF);

            ushort Jump = CalculateJump(false);
            // When CalculateJump returns 0, the jump byte keeps the zero from the freshly
            // allocated array. Otherwise only the low eight bits are stored, since the format has
            // one byte for the distance.
            if (Jump > 0)
            {
                this.Data[3] = (byte)(Jump & 0xFF);
            }
        }


        #region ToString Methods

        //LITERAL	If KeyPressed = DOWN OR MENU
        public delegate string DataToStringFunc(EVT_IFKEY pEvent);
        /// <summary>
        /// This field is public, static and replaceable, so assigning a new delegate changes the
        /// text of every instance through ToString.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_IFKEY pEvent)
        {
            // Appends names in a fixed order rather than bit order, with " OR " placed only
            // between entries. Mask 0x2040 yields "If KeyPressed = DOWN OR OK", and an empty mask
            // leaves nothing after the equals sign.
            string sValue = "";
            bool Separator = false;
            if (pEvent.BtnCancel) { if (Separator) sValue += " OR "; sValue += "CANCEL";   Separator = true; }
            if (pEvent.BtnDown) { if (Separator) sValue += " OR "; sValue += "DOWN";     Separator = true; }
            if (pEvent.BtnLeft) { if (Separator) sValue += " OR "; sValue += "LEFT";     Separator = true; }
            if (pEvent.BtnMenu) { if (Separator) sValue += " OR "; sValue += "MENU";     Separator = true; }
            if (pEvent.BtnOk) { if (Separator) sValue += " OR "; sValue += "OK";       Separator = true; }
            if (pEvent.BtnPageDown) { if (Separator) sValue += " OR "; sValue += "PgDOWN";  Separator = true; }
            if (pEvent.BtnPageUp) { if (Separator) sValue += " OR "; sValue += "PgUP";     Separator = true; }
            if (pEvent.BtnRight) { if (Separator) sValue += " OR "; sValue += "RIGHT";    Separator = true; }
            if (pEvent.BtnStart) { if (Separator) sValue += " OR "; sValue += "START";    Separator = true; }
            if (pEvent.BtnSwitch) { if (Separator) sValue += " OR "; sValue += "SWITCH";   Separator = true; }
            if (pEvent.BtnUp) { if (Separator) sValue += " OR "; sValue += "UP";       Separator = true; }
            if (pEvent.Assist) { if (Separator) sValue += " OR "; sValue += "ASSIST";   Separator = true; }
            if (pEvent.Camera) { if (Separator) sValue += " OR "; sValue += "CAMERA";   Separator = true; }
            if (pEvent.Target) { if (Separator) sValue += " OR "; sValue += "TARGET";   Separator = true; }

            return (string.Format("If KeyPressed = {0}", sValue));
        };
        #endregion

        #region Functions needed by the Script Engine
        internal void checkProperties()
        {
            this.CheckProperties();
        }

        /// <summary>
        /// Depends on CurrentScript containing this event and on Jump as resolved by DecodeData.
        /// </summary>
        internal override void DecodeFlow()
        {
            if (CurrentScript.IndexOf(this) > 0)
            {
                FF7EventObject ItemBefore = CurrentScript[CurrentScript.IndexOf(this) - 1];
            }

            FF7EventObject ItemAfter = CurrentScript[CurrentScript.IndexOf(this) + 1];
            FF7EventObject myJump;
            // Picks the event just before the jump target, or the script's last event when Jump is
            // null. That event is the candidate for the ELSE marker below.
            if (this.Jump != null)
            {
                myJump = CurrentScript[CurrentScript.IndexOf(this.Jump) - 1];
                FF7EventObject myEnding = this.Jump;
            }
            else
                myJump = CurrentScript[CurrentScript.Count - 1];

            // Turns the candidate into the ELSE branch only if it is a forward jump (EVT_JMPF or
            // EVT_JMPFL), and ties it back to this IF through FlowMasterId. Any other event is
            // left untouched.
            if (myJump.OpCode == eventOpCodes.EVT_JMPF || myJump.OpCode == eventOpCodes.EVT_JMPFL)
            {
                myJump.EventType = eventFlowTypes.ELSE;
                myJump.IsParent = true;
                myJump.FlowMasterId = this.Id;
            }
        }

        #endregion

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
}
