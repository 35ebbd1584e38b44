/*
 * Models a conditional script event that tests a 16-bit key mask and marks where its guarded block
 * ends. The constructor registers the single "Buttons" parameter and flags the event as an IF
 * parent. DecodeData splits the raw bytes into that mask plus a relative jump target, and
 * EncodeData rebuilds the four bytes from Params and CalculateJump. Each Btn*, Camera, Assist and
 * Target property reads or toggles one bit of the shared mask. DecodeFlow looks at CurrentScript
 * to tag a closing jump as this IF's ELSE, and ToString renders the set keys through a replaceable
 * static delegate.
 */
using System;
using soldier.Events;

namespace soldier.Events
{
    /// <summary>
    /// Define un evento de tipo IFKEYON. Flujo de control del script que depende de la pulsacion de teclas.
    /// </summary>
    public class EVT_IFKEYON : FF7EventObjectFlow
    {
        /// <summary>
        /// Instantiates a EVT_IFKEYON event.
        /// </summary>
        public EVT_IFKEYON()
            : base()
        {
            //Default values
            OpCode = eventOpCodes.EVT_IFKEYON;
            // Four bytes: the opcode, the high and low bytes of the key mask, and one jump byte.
            Size = 4;

            //Properties
            _properties.Add("Buttons");

            // Marking the event as a parent of type IF lets the flow logic treat the events up to
            // its jump target as its body.
            IsParent = true;
            EventType = eventFlowTypes.IF;
        }

        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnStart
        {
            // Tests only this key's bit in the mask, so other set bits do not affect the result;
            // every key property below reads its own bit the same way.
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_START) != 0 ? true : false; }
            set
            {
                // The bit is cleared first so the following addition sets it exactly once; adding
                // onto a bit that is already set would instead carry into the next higher bit. If
                // no mask exists yet it starts at zero, so every other key reads as unset.
                if(Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_START);
                else
                    Params["Buttons"] = 0;

                // Adds the bit only when value is true; false leaves it cleared by the step above.
                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_START : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnUp
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_UP) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_UP);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_UP : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnDown
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_DOWN) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_DOWN);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_DOWN : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnLeft
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_LEFT) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_LEFT);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_LEFT : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnRight
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_RIGHT) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_RIGHT);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_RIGHT : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnPageUp
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_PAGEUP) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_PAGEUP);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_PAGEUP : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnPageDown
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_PAGEDOWN) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_PAGEDOWN);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_PAGEDOWN : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnMenu
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_MENU) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_MENU);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_MENU : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnOk
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_OK) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_OK);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_OK : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnCancel
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_CANCEL) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_CANCEL);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_CANCEL : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool BtnSwitch
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.BTN_SWITCH) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.BTN_SWITCH);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.BTN_SWITCH : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool Camera
        {
            // Camera, Assist and Target test SPE_ flags rather than BTN_ flags, but they share the
            // same "Buttons" mask and the same clear-then-add update.
            get { return (Params["Buttons"] & (ushort)eventKeys.SPE_CAMERA) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.SPE_CAMERA);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.SPE_CAMERA : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool Assist
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.SPE_ASSIST) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.SPE_ASSIST);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.SPE_ASSIST : 0);
            }
        }
        /// <summary>
        /// Define propiedad handler de la tecla correspondiente.
        /// </summary>
        public bool Target
        {
            get { return (Params["Buttons"] & (ushort)eventKeys.SPE_TARGET) != 0 ? true : false; }
            set
            {
                if (Params.ContainsKey("Buttons"))
                    Params["Buttons"] &= unchecked((ushort)~eventKeys.SPE_TARGET);
                else
                    Params["Buttons"] = 0;

                Params["Buttons"] += (ushort)(value ? eventKeys.SPE_TARGET : 0);
            }
        }

        /// <summary>
        /// Rebuilds Params from Data: bytes 1 and 2 form the key mask, and byte 3 locates the end
        /// of the guarded block.
        /// </summary>
        internal override void DecodeData()
        {
            // Clearing first means values from an earlier decode of this object do not survive
            // alongside the new ones.
            Params.Clear();

            // Big-endian: Data[1]=0x01 and Data[2]=0x20 give a mask of 0x0120 (288).
            Params.Add("Buttons", Data[1] * 0x100 + Data[2]);

            // The stored jump is a single unsigned byte, so it ranges from 0 to 255 before the
            // offset added next.
            ushort jumpPoint = Data[3];
            // Adds 3 to the stored byte before the lookup; for Data[3]=0x10, SearchTargetEvent
            // receives 19.
            jumpPoint += 3;
            SearchTargetEvent(jumpPoint, false);
        }

        /// <summary>
        /// Writes the opcode, the big-endian mask and the low byte of the computed jump into a
        /// fresh Size-length array.
        /// </summary>
        internal override void EncodeData()
        {
            Data = new byte[Size];

            Data[0] = (byte)OpCode;

            // High byte first, matching DecodeData; a mask of 0x0120 writes 0x01 and then 0x20.
            Data[1] = (byte)(Params["Buttons"] >> 8);
            Data[2] = (byte)(Params["Buttons"] & 0xFF);

            // When CalculateJump returns 0, Data[3] keeps the zero the new array was filled with.
            // Otherwise only its low 8 bits are stored, so 0x113 becomes 0x13.
            ushort jumpPoint = CalculateJump(false);
            if (jumpPoint > 0) { Data[3] = (byte)(jumpPoint & 0xFF); }
        }

        /// <summary>
        /// Implementa el Property Binding.
        /// </summary>
        internal void checkProperties()
        {
            // Forwards to the base class check and adds nothing of its own.
            base.CheckProperties();
        }

        /// <summary>
        /// Procesa flujo lógico en lenguaje de desarrollo AI.
        /// </summary>
        internal override void DecodeFlow()
        {
            // Finds this event's position in CurrentScript so that its next event and the end of
            // its block can be reached by index.
            int thisIndex = CurrentScript.IndexOf(this);
            if (thisIndex > 0)
            {
                FF7EventObject myPrecEvt = CurrentScript[thisIndex - 1];
            }
            // Indexes the following event, which relies on this IF not being the last event of the
            // script.
            FF7EventObject myNextEvt = CurrentScript[thisIndex + 1];

            // The block ends at the event just before the Jump target, or at the script's last
            // event when Jump is null.
            FF7EventObject myEndEvt = Jump != null ? CurrentScript[CurrentScript.IndexOf(Jump) - 1] : CurrentScript[CurrentScript.Count - 1];
            // If that closing event is an EVT_JMPF or EVT_JMPFL, it is reclassified as a parent of
            // type ELSE and linked back to this IF through FlowMasterId, so flow handling pairs
            // the two.
            if (myEndEvt.OpCode == eventOpCodes.EVT_JMPF || myEndEvt.OpCode == eventOpCodes.EVT_JMPFL)
            {
                myEndEvt.EventType = eventFlowTypes.ELSE;
                myEndEvt.IsParent = true;
                myEndEvt.FlowMasterId = this.Id;
            }
        }

        /// <summary>
        /// Convierte el evento en cadena fácilmente legible por seres humanos.
        /// </summary>
        /// <returns>Cadena con descripción del evento.</returns>
        public override string ToString()
        {
            // Delegates to the static DataToStringPrototype; because it is a public static field,
            // replacing it changes the text of every EVT_IFKEYON.
            return DataToStringPrototype(this);
        }

        /// <summary>
        /// Defines a function prototype type DataToStringFunc.
        /// </summary>
        /// <param name="pEvent">The source event to convert.</param>
        /// <returns>The string description of the event.</returns>
        public delegate string DataToStringFunc(EVT_IFKEYON pEvent);
        /// <summary>
        /// Static delegate that defines the method to convert an event to its string description.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) =>
            {
                // Key names are appended in the fixed order below, not in bit order, and are
                // separated by " OR ". pOk records whether a name has already been written, so the
                // first name gets no separator.
                string pCond = "";

                bool pOk = false;
                if (pEvent.BtnCancel) { if (pOk) { pCond += " OR "; }; pCond += "CANCEL"; pOk = true; }
                if (pEvent.BtnDown) { if (pOk) { pCond += " OR "; }; pCond += "DOWN"; pOk = true; }
                if (pEvent.BtnLeft) { if (pOk) { pCond += " OR "; }; pCond += "LEFT"; pOk = true; }
                if (pEvent.BtnMenu) { if (pOk) { pCond += " OR "; }; pCond += "MENU"; pOk = true; }
                if (pEvent.BtnOk) { if (pOk) { pCond += " OR "; }; pCond += "OK"; pOk = true; }
                if (pEvent.BtnPageDown) { if (pOk) { pCond += " OR "; }; pCond += "PgDOWN"; pOk = true; }
                if (pEvent.BtnPageUp) { if (pOk) { pCond += " OR "; }; pCond += "PgUP"; pOk = true; }
                if (pEvent.BtnRight) { if (pOk) { pCond += " OR "; }; pCond += "RIGHT"; pOk = true; }
                if (pEvent.BtnStart) { if (pOk) { pCond += " OR "; }; pCond += "START"; pOk = true; }
                if (pEvent.BtnSwitch) { if (pOk) { pCond += " OR "; }; pCond += "SWITCH"; pOk = true; }
                if (pEvent.BtnUp) { if (pOk) { pCond += " OR "; }; pCond += "UP"; pOk = true; }
                if (pEvent.Assist) { if (pOk) { pCond += " OR "; }; pCond += "ASSIST"; pOk = true; }
                if (pEvent.Camera) { if (pOk) { pCond += " OR "; }; pCond += "CAMERA"; pOk = true; }
                if (pEvent.Target) { if (pOk) { pCond += " OR "; }; pCond += "TARGET"; pOk = true; }

                // With both BtnOk and BtnUp set this yields "If KeyUp = OK OR UP"; an empty mask
                // yields "If KeyUp = " with nothing after it.
                return String.Format("If KeyUp = {0}",
                    pCond);
            };
    }
}
