/*
 * Adds jump handling to events that branch. Each such event keeps a reference to its target event,
 * copies the target's id into Params["Jump"], and registers its own id in the target's Flags. When
 * a script is read, SearchTargetEvent resolves a byte offset to the event at that address, or to
 * the end of the script. When it is written, CalculateJump turns the target back into an offset
 * from the current addresses, and it swaps in a long-form event when a short form's offset no
 * longer fits in one byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace soldier
{
    public abstract class FF7EventObjectFlow : FF7EventObject
    {
        private FF7EventObject _objJmp;
        private Boolean _jmpEndScript;

        /// <summary>
        /// Setting a target moves the back-reference: this id leaves the old target's Flags and is
        /// added to the new target's Flags at most once. Setting null stores 0 in Params and leaves
        /// JumpToEnd unchanged.
        /// </summary>
        public FF7EventObject Jump
        {
            get
            {
                return _objJmp;
            }
            set
            {
                if (_objJmp != null)
                    _objJmp.Flags.Remove(Id);

                _objJmp = value;

                if (value == null)
                    Params["Jump"] = 0;
                else
                { 
                    Params["Jump"] = value.Id;
                    // A real target ends a jump to the end of the script.
                    _jmpEndScript = false;
                    
                    if(!_objJmp.Flags.Contains(this.Id))
                        _objJmp.Flags.Add(this.Id);
                }
            }
        }

        public Boolean JumpToEnd
        {
            get
            {
                return _jmpEndScript;
            }
            internal set
            {
                _jmpEndScript = value;
            }
        }

        internal FF7EventObjectFlow()
            : base()
        {
            // Makes CheckProperties require a "Jump" parameter on every flow event.
            this._properties.Add("Jump");

            _jmpEndScript = false;
        }

        /// <summary>
        /// pJmp is compared directly with differences between addresses. A forward jump that lands
        /// exactly on CurrentScript.Length becomes an end-of-script jump with no target. Otherwise
        /// the target is the event at Address + pJmp going forward, or at Address - pJmp going
        /// back: an event at 0x20 with pJmp 0x10 targets 0x30 forward or 0x10 backward. No match
        /// throws.
        /// </summary>
        protected void SearchTargetEvent(UInt16 pJmp, Boolean pBack = false)
        {
            if (!pBack && (this.Address + pJmp) == (UInt32)CurrentScript.Length)
            {
                // Params.Add throws if "Jump" is already a key, so Params must be cleared, as
                // DecodeData does, before this runs.
                this.Params.Add("Jump", 0);
                _objJmp = null;
                _jmpEndScript = true;
                return;
            }

            foreach (FF7EventObject e in this.CurrentScript)
            {
                if ((pBack && (e.Address + pJmp) == this.Address) ||
                    (!pBack && (this.Address + pJmp) == e.Address))
                {
                    _objJmp = e;
                    this.Params.Add("Jump", e.Id);
                    if(!e.Flags.Contains(this.Id))
                        e.Flags.Add(this.Id);
                    return;
                }
            }

            throw (new FF7Exception("Target event not found !"));
        }

        /// <summary>
        /// Works in the reverse direction from SearchTargetEvent, using the current Address values.
        /// The offset is the distance from this event to the target, or to CurrentScript.Length for
        /// an end-of-script jump, minus an amount that depends on the opcode: a JMPF at 0x20 that
        /// targets 0x30 gives 0x30 - 0x20 - 1 = 15. Opcodes not listed leave the result at 0.
        /// </summary>
        protected UInt16 CalculateJump(Boolean pLong = false)
        {
            Int32 index = this.CurrentScript.IndexOf(this.Jump);
            if (index < 0 && this.Jump != null)
                throw (new FF7Exception("Target not found for event " + this.Id));

            UInt16 result = 0;

            if (_jmpEndScript)
            {
                if ((this.OpCode == eventOpCodes.EVT_JMPF) ||
                    (this.OpCode == eventOpCodes.EVT_JMPFL))
                {
                    result = (UInt16)((this.CurrentScript.Length - this.Address) - 1);
                }

                if ((this.OpCode == eventOpCodes.EVT_IFUB) ||
                    (this.OpCode == eventOpCodes.EVT_IFUBL))
                {
                    result = (UInt16)((this.CurrentScript.Length - this.Address) - 5);
                }

                if ((this.OpCode == eventOpCodes.EVT_IFSW) ||
                    (this.OpCode == eventOpCodes.EVT_IFSWL))
                {
                    result = (UInt16)((this.CurrentScript.Length - this.Address) - 7);
                }

                if ((this.OpCode == eventOpCodes.EVT_IFUW) ||
                    (this.OpCode == eventOpCodes.EVT_IFUWL))
                {
                    result = (UInt16)((this.CurrentScript.Length - this.Address) - 7);
                }

                if ((this.OpCode == eventOpCodes.EVT_IFKEY) ||
                    (this.OpCode == eventOpCodes.EVT_IFKEYON) ||
                    (this.OpCode == eventOpCodes.EVT_IFKEYOFF))
                {
                    result = (UInt16)((this.CurrentScript.Length - this.Address) - 3);
                }

                if ((this.OpCode == eventOpCodes.EVT_IFMEMBQ) ||
                    (this.OpCode == eventOpCodes.EVT_IFPRTYQ))
                {
                    result = (UInt16)((this.CurrentScript.Length - this.Address) - 2);
                }
            }
            else
            {
                if ((this.OpCode == eventOpCodes.EVT_JMPF) ||
                    (this.OpCode == eventOpCodes.EVT_JMPFL))
                {
                    result = (UInt16)(this.CurrentScript[index].Address - this.Address - 1);
                }

                if ((this.OpCode == eventOpCodes.EVT_JMPB) ||
                    (this.OpCode == eventOpCodes.EVT_JMPBL))
                {
                    // Backward forms count from the target up to this event and subtract nothing.
                    result = (UInt16)(this.Address - this.CurrentScript[index].Address);
                }

                if ((this.OpCode == eventOpCodes.EVT_IFUB) ||
                    (this.OpCode == eventOpCodes.EVT_IFUBL))
                {
                    result = (UInt16)(this.CurrentScript[index].Address - this.Address - 5);
                }

                if ((this.OpCode == eventOpCodes.EVT_IFSW) ||
                    (this.OpCode == eventOpCodes.EVT_IFSWL))
                {
                    result = (UInt16)(this.CurrentScript[index].Address - this.Address - 7);
                }

                if ((this.OpCode == eventOpCodes.EVT_IFUW) ||
                    (this.OpCode == eventOpCodes.EVT_IFUWL))
                {
                    result = (UInt16)(this.CurrentScript[index].Address - this.Address - 7);
                }

                if ((this.OpCode == eventOpCodes.EVT_IFKEY) ||
                    (this.OpCode == eventOpCodes.EVT_IFKEYON) ||
                    (this.OpCode == eventOpCodes.EVT_IFKEYOFF))
                {
                    result = (UInt16)(this.CurrentScript[index].Address - this.Address - 3);
                }

                if ((this.OpCode == eventOpCodes.EVT_IFMEMBQ) ||
                    (this.OpCode == eventOpCodes.EVT_IFPRTYQ))
                {
                    result = (UInt16)(this.CurrentScript[index].Address - this.Address - 2);
                }
            }

            // A short form holds the distance in one byte, so above 0xFF the event is replaced in
            // the script by its long form, end-of-script jumps included.
            if ((this.Jump != null || _jmpEndScript) && !pLong && result > 0xFF)
            {
                if (result > 0xFFFF)
                    throw (new FF7Exception(String.Format("The jump is far too high for the event {0:X}", (Byte)this.OpCode)));

                FF7EventObject longForm = null;
                // Only these five short forms have a long replacement. Long-form opcodes must be
                // called with pLong true, because with it false a distance over 0xFF reaches the
                // default case and throws, as it does for IFKEY, IFKEYON, IFKEYOFF, IFMEMBQ and
                // IFPRTYQ.
                switch (this.OpCode)
                {
                    case eventOpCodes.EVT_JMPF:
                        // Built by the base constructor, so the new object gets a fresh id and is
                        // added to EventsAlone.
                        longForm = new Events.EVT_JMPFL();
                        break;

                    case eventOpCodes.EVT_JMPB:
                        longForm = new Events.EVT_JMPBL();
                        break;

                    case eventOpCodes.EVT_IFUB:
                        longForm = new Events.EVT_IFUBL();
                        break;

                    case eventOpCodes.EVT_IFSW:
                        longForm = new Events.EVT_IFSWL();
                        break;

                    case eventOpCodes.EVT_IFUW:
                        longForm = new Events.EVT_IFUWL();
                        break;

                    default:
                        throw (new FF7Exception(String.Format("The jump is too high for the event {0:X}", (Byte)this.OpCode)));
                }

                // The long form shares this event's Params dictionary instead of a copy.
                longForm.Params = this.Params;
                ((FF7EventObjectFlow)longForm).Jump = this.Jump;
                ((FF7EventObjectFlow)longForm).JumpToEnd = _jmpEndScript;
                // Undoes the back-reference the Jump setter just added for the long form, so the
                // target's Flags keep this event's id.
                if (this.Jump != null)
                    this.Jump.Flags.Remove(longForm.Id);

                int i = this.CurrentScript.IndexOf(this);
                // The long form takes this event's place in the script list, while this object
                // receives the long form's freshly encoded bytes, and 0 is returned instead of a
                // distance.
                this.CurrentScript[i] = longForm;

                longForm.EncodeData();
                this.Data = longForm.Data;

                return 0;
            }

            return result;
        }
    }
}
