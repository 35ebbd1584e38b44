/*
 * Represents a 4-byte conditional flow event that tests a 16-bit button mask and carries a
 * one-byte forward offset to the end of its block. The mask is decoded big-endian into the Buttons
 * entry of Params, and each button property reads or toggles a single bit of that value.
 * DecodeData hands the offset to SearchTargetEvent and EncodeData turns the target back into a
 * byte with CalculateJump. DecodeFlow then marks a forward jump that ends the block as its ELSE
 * branch. ToString lists the set buttons joined by OR.
 */
using System;

namespace soldier.Events
{
    public class EVT_IFKEYOFF : FF7EventObjectFlow
    {
        public EVT_IFKEYOFF()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_IFKEYOFF;
            this.Size = 4;

            this._properties.Add("Buttons");

            // Flags the event as an IF block parent; DecodeFlow below points the matching ELSE at
            // this event's Id.
            this.IsParent = true;
            this.EventType = eventFlowTypes.IF;
        }

        // Buttons
        public bool BtnStart
        {
            // Each getter masks one bit and shifts it down. BtnStart is bit 3 (0x0008), so a mask
            // of 0x2008 yields true.
            get { return ((this.Params["Buttons"] & 0x0008) >> 3) > 0; }
            // Each setter first clears its bit and then adds it back if the value is true. Without
            // the clear, setting BtnStart twice would add 0x0008 + 0x0008 = 0x0010 and turn on
            // BtnUp instead.
            set
            {
                // If no mask exists yet, as on a freshly built event, it starts from 0, so the
                // first setter defines the whole value.
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xFFF7;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x0008 : 0);
            }
        }
        public bool BtnUp
        {
            // BtnUp is bit 4, mask 0x0010.
            get { return ((this.Params["Buttons"] & 0x0010) >> 4) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xFFEF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x0010 : 0);
            }
        }
        public bool BtnDown
        {
            // BtnDown is bit 6 (0x0040) and comes after BtnRight's bit 5, so bit order differs
            // from property order.
            get { return ((this.Params["Buttons"] & 0x0040) >> 6) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xFFBF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x0040 : 0);
            }
        }
        public bool BtnLeft
        {
            // BtnLeft is bit 7 (0x0080), the top bit of the low byte written to Data[2].
            get { return ((this.Params["Buttons"] & 0x0080) >> 7) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xFF7F;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x0080 : 0);
            }
        }
        public bool BtnRight
        {
            // BtnRight is bit 5 (0x0020).
            get { return ((this.Params["Buttons"] & 0x0020) >> 5) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xFFDF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x0020 : 0);
            }
        }
        public bool BtnPageUp
        {
            // BtnPageUp is bit 10 (0x0400), which lands in bit 2 of Data[1] when encoded.
            get { return ((this.Params["Buttons"] & 0x0400) >> 10) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xFBFF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x0400 : 0);
            }
        }
        public bool BtnPageDown
        {
            // BtnPageDown is bit 11 (0x0800).
            get { return ((this.Params["Buttons"] & 0x0800) >> 11) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xF7FF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x0800 : 0);
            }
        }
        public bool BtnMenu
        {
            // BtnMenu is bit 12 (0x1000).
            get { return ((this.Params["Buttons"] & 0x1000) >> 12) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xEFFF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x1000 : 0);
            }
        }
        public bool BtnOk
        {
            // BtnOk is bit 13 (0x2000).
            get { return ((this.Params["Buttons"] & 0x2000) >> 13) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xDFFF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x2000 : 0);
            }
        }
        public bool BtnCancel
        {
            // BtnCancel is bit 14 (0x4000).
            get { return ((this.Params["Buttons"] & 0x4000) >> 14) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xBFFF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x4000 : 0);
            }
        }
        public bool BtnSwitch
        {
            // BtnSwitch is bit 15 (0x8000), the high bit of Data[1].
            get { return ((this.Params["Buttons"] & 0x8000) >> 15) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0x7FFF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x8000 : 0);
            }
        }
        public bool Camera
        {
            // Camera is bit 8 (0x0100), the lowest bit of Data[1].
            get { return ((this.Params["Buttons"] & 0x0100) >> 8) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xFEFF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x0100 : 0);
            }
        }
        public bool Assist
        {
            // Assist is bit 0 (0x0001); the shift by 0 keeps the pattern uniform.
            get { return ((this.Params["Buttons"] & 0x0001) >> 0) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xFFFE;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x0001 : 0);
            }
        }
        public bool Target
        {
            // Target is bit 9 (0x0200). Bits 1 and 2 have no property, but they pass through
            // decode and encode untouched.
            get { return ((this.Params["Buttons"] & 0x0200) >> 9) > 0; }
            set
            {
                if (this.Params.ContainsKey("Buttons"))
                    this.Params["Buttons"] = this.Params["Buttons"] & 0xFDFF;
                else
                    this.Params["Buttons"] = 0;
                this.Params["Buttons"] += (value ? 0x0200 : 0);
            }
        }
        internal override void DecodeData()
        {
            this.Params.Clear();
            // Big-endian: Data[1] is the high byte and Data[2] the low, so bytes 0x20, 0x08 give
            // 0x2008, which is OK plus START.
            this.Params.Add("Buttons", ((this.Data[1] << 8) + (this.Data[2] << 0)));
			// Data[3] is the jump offset. It is biased by 3, the index of that byte within the
			// event, and the sum is handed to SearchTargetEvent.
			ushort Lbl = this.Data[3];
			Lbl += 3;
            this.SearchTargetEvent(Lbl);
        }
        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)this.OpCode;
            // Writes the mask high byte first, mirroring DecodeData, so 0x2008 becomes 0x20, 0x08.
            this.Data[1] = (byte)(this.Params["Buttons"] >> 8);
            this.Data[2] = (byte)(this.Params["Buttons"]);
			// CalculateJump yields the offset for the current target. When it is 0, the byte keeps
			// the 0 from the fresh array; for larger values only the low 8 bits are stored.
			ushort PosKO = this.CalculateJump();
			if( PosKO > 0 )
				this.Data[3] = (byte)(PosKO & 0xFF);
        }
		
		internal void checkProperties()
		{
			base.CheckProperties();
		}

        /// <summary>
        /// Finds the event that closes this IF block: the one just before Jump, or the script's
        /// last event when there is no Jump.
        /// </summary>
        internal override void DecodeFlow()
        {
			FF7EventObject evtPrev = null;
			if( this.CurrentScript.IndexOf(this) > 0 )
				evtPrev = this.CurrentScript[this.CurrentScript.IndexOf(this) - 1];
			FF7EventObject evtNext = this.CurrentScript[this.CurrentScript.IndexOf(this) + 1];
			FF7EventObject evtLast = null;
			FF7EventObject evtNJump = null;
			if( this.Jump != null )
			{
				evtLast = this.CurrentScript[this.CurrentScript.IndexOf(this.Jump) - 1];
				evtNJump = this.Jump;
			}
			else
				evtLast = this.CurrentScript[this.CurrentScript.Count - 1];
			// A forward jump (JMPF or JMPFL) at the end of the block is taken as the ELSE branch.
			// It becomes a parent itself and records this event's Id as its flow master.
			if( evtLast.OpCode == eventOpCodes.EVT_JMPF || evtLast.OpCode == eventOpCodes.EVT_JMPFL )
			{
				evtLast.EventType = eventFlowTypes.ELSE;
				evtLast.IsParent = true;
				evtLast.FlowMasterId = this.Id;
			}
        }

        public delegate String DataToStringFunc( EVT_IFKEYOFF pEvent );
        /// <summary>
        /// Public static, so replacing the delegate changes the text of every EVT_IFKEYOFF;
        /// ToString only forwards to it.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_IFKEYOFF pEvent)
        {
			String btns = "";
			// hasBtn puts the OR separator only before the second and later names, so OK and START
			// produce OK OR START.
			bool hasBtn = false;
			
			// Names are tested in a fixed alphabetical-like order rather than bit order, and bits
			// 1 and 2 are never printed.
			if( pEvent.BtnCancel )
			{
				if( hasBtn ) btns += " OR ";
				btns += "CANCEL";
				hasBtn = true;
			}
			if( pEvent.BtnDown )
			{
				if( hasBtn ) btns += " OR ";
				btns += "DOWN";
				hasBtn = true;
			}
			if( pEvent.BtnLeft )
			{
				if( hasBtn ) btns += " OR ";
				btns += "LEFT";
				hasBtn = true;
			}
			if( pEvent.BtnMenu )
			{
				if( hasBtn ) btns += " OR ";
				btns += "MENU";
				hasBtn = true;
			}
			if( pEvent.BtnOk )
			{
				if( hasBtn ) btns += " OR ";
				btns += "OK";
				hasBtn = true;
			}
			if( pEvent.BtnPageDown )
			{
				if( hasBtn ) btns += " OR ";
				btns += "PgDOWN";
				hasBtn = true;
			}
			if( pEvent.BtnPageUp )
			{
				if( hasBtn ) btns += " OR ";
				btns += "PgUP";
				hasBtn = true;
			}
			if( pEvent.BtnRight )
			{
				if( hasBtn ) btns += " OR ";
				btns += "RIGHT";
				hasBtn = true;
			}
			if( pEvent.BtnStart )
			{
				if( hasBtn ) btns += " OR ";
				btns += "START";
				hasBtn = true;
			}
			if( pEvent.BtnSwitch )
			{
				if( hasBtn ) btns += " OR ";
				btns += "SWITCH";
				hasBtn = true;
			}
			if( pEvent.BtnUp )
			{
				if( hasBtn ) btns += " OR ";
				btns += "UP";
				hasBtn = true;
			}
			if( pEvent.Assist )
			{
				if( hasBtn ) btns += " OR ";
				btns += "ASSIST";
				hasBtn = true;
			}
			if( pEvent.Camera )
			{
				if( hasBtn ) btns += " OR ";
				btns += "CAMERA";
				hasBtn = true;
			}
			if( pEvent.Target )
			{
				if( hasBtn ) btns += " OR ";
				btns += "TARGET";
				hasBtn = true;
			}

            // With no bits set, the condition text ends empty after the equals sign.
            return String.Format("If KeyDown = {0}", btns);
        };

        public override String ToString()
        {
            return EVT_IFKEYOFF.DataToStringPrototype(this);
        }
    }
}
