/*
 * Defines the script event classes, one per opcode. Each one turns its raw instruction bytes in
 * Data into named values in Params, exposes those values as typed properties for a property grid,
 * and rebuilds Data from them. The constructor sets OpCode, Size and the Params key names listed
 * in _properties. DecodeData must fill Params before any property getter or EncodeData runs,
 * because every getter indexes Params directly. ToString goes through a static delegate for each
 * class, so the text shown for a type of event can be swapped at run time. The jump classes also
 * run DecodeFlow and EncodeFlow, which move events within CurrentScript so that a backward jump is
 * shown as a loop block while editing and then put back into jump form before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using soldier;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace soldier.Events
{
    #region Calls system to work with other scripts

    /// <summary>
    /// Wait a certain number of frames (before or after calling a priority script)
    /// </summary>
    public class EVT_WAIT : FF7EventObject
    {
        #region DataToString
        /// <summary>
        /// Signature for the text formatter of this event. Code can reassign the static
        /// DataToStringPrototype below to change how every EVT_WAIT prints.
        /// </summary>
        public delegate String DataToStringFunc(EVT_WAIT pEvent);

        /// <summary>
        /// Default text. For example, NbFrames 30 gives "WaitFrames( 30 )".
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return String.Format("WaitFrames( {0} )", pEvent.NbFrames); };
        #endregion

        /// <summary>
        /// Three bytes: the opcode, then the frame count as a little-endian 16-bit value.
        /// </summary>
        public EVT_WAIT()
        {
            OpCode = eventOpCodes.EVT_WAIT;
            Size = 3;
            // The name added here must match the Params key that DecodeData writes and that
            // NbFrames reads.
            _properties.Add("NbFrames");
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The current number of frames to wait")]
        [DisplayName(" Number of frames to wait")]
        public ushort NbFrames
        {
            // Fails if DecodeData has not yet added "NbFrames" to Params.
            get { return (ushort)Params["NbFrames"]; }
            set { Params["NbFrames"] = value; }
        }

        #region Analysis of data and linking to parameters
        internal override void DecodeData()
        {
            Params.Clear();
            // Reads the count low byte first. For example, Data[1]=0x2C and Data[2]=0x01 give 44 +
            // 1*256 = 300.
            Params.Add("NbFrames", Data[1] + Data[2] * 256);
        }
        internal override void EncodeData()
        {
            // Data is rebuilt from scratch, so it always has exactly Size bytes whatever it held
            // before.
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            // Splits the count back into low and high bytes. For example, 300 gives 0x2C at index
            // 1 and 0x01 at index 2, which is the reverse of DecodeData.
            Data[1] = (byte)(NbFrames & 0xFF);
            Data[2] = (byte)(NbFrames >> 8);
        }
        #endregion

        /// <summary>
        /// Internal entry point that only forwards to the inherited CheckProperties.
        /// </summary>
        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString()
        {
            // Calls the static delegate, so a replaced formatter applies to every instance
            // straight away.
            return DataToStringPrototype(this);
        }
    }

    /// <summary>
    /// Call a party member's script in the current script's priority slot (calling script is paused)
    /// </summary>
    public class EVT_REQSW : EVT_REQ
    {
        #region DataToString
        public delegate String DataToStringFunc(EVT_REQSW pEvent);

        /// <summary>
        /// Prints the inherited default text, because this class adds no fields of its own.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return pEvent.DefaultToString(); };
        #endregion

        /// <summary>
        /// Same three-byte layout as its EVT_REQ base, whose decoding it inherits. Marking it GOSUB
        /// tells the flow logic that this event calls another script.
        /// </summary>
        public EVT_REQSW()
        {
            OpCode = eventOpCodes.EVT_REQSW;
            Size = 3;
            EventType = eventFlowTypes.GOSUB;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
    
    /// <summary>
    /// Call a party member's script in a priority slot after the current script's one and wait until script called is finished (calling script is paused)
    /// </summary>
    public class EVT_PRQEW : EVT_PREQ
    {
        #region DataToString
        /// <summary>
        /// The new modifier hides the DataToStringFunc declared on EVT_PREQ, so this signature
        /// takes the EVT_PRQEW type.
        /// </summary>
        public new delegate String DataToStringFunc(EVT_PRQEW pEvent);

        /// <summary>
        /// Shows the target party member's script, ScriptId, and the priority slot, marked
        /// WAIT_END because the caller waits for the called script to finish.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return String.Format("Call {0}[{1}] at priority {2} (WAIT_END)", pEvent.PartyMember, pEvent.ScriptId, pEvent.Priority); };
        #endregion

        /// <summary>
        /// Three bytes, inherited layout from EVT_PREQ. GOSUB is set as in EVT_REQSW.
        /// </summary>
        public EVT_PRQEW()
        {
            OpCode = eventOpCodes.EVT_PRQEW;
            Size = 3;
            EventType = eventFlowTypes.GOSUB;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
    #endregion
    
    #region Conditions & Jumps manager
    /// <summary>
    /// Represents a jump that uses a jump (distant or close)
    /// </summary>
    public abstract class FF7EventJMP : FF7EventObjectFlow
    {
        /// <summary>
        /// Shared base for jump opcodes. The subclass passes the opcode and the size, and that size
        /// decides whether the distance takes one byte or two. A jump starts as a plain JMP that is
        /// not a block parent; DecodeFlow or other flow code may change EventType and IsParent
        /// later.
        /// </summary>
        public FF7EventJMP(eventOpCodes pOpCode, ushort pSize)
            : base()
        {
            OpCode = pOpCode;
            Size = pSize;
            EventType = eventFlowTypes.JMP;
            IsParent = false;
        }
        
        /// <summary>
        /// ELSE and INFINITE_LOOP events print as block keywords. Every other jump prints its
        /// target as a label made from the target's Address, padded to three digits: a target at
        /// Address 7 prints "Goto L007". A jump flagged JumpToEnd has no target event and prints
        /// "Goto EndOfScript".
        /// </summary>
        protected override string DataToString()
        {
            switch (EventType)
            {
                case eventFlowTypes.ELSE:
                    return "Else";
                case eventFlowTypes.INFINITE_LOOP:
                    return "Loop";
                default:
                    if (JumpToEnd)
                        return "Goto EndOfScript";
                    // Looks the Jump event up in CurrentScript and reads its Address. When the
                    // lookup misses, the index is -1.
                    return String.Format("Goto L{0:000}", CurrentScript[CurrentScript.IndexOf(Jump)].Address);
            }
        }

        #region Analysis of data and linking to parameters
        /// <summary>
        /// pLong selects a 16-bit distance instead of an 8-bit one. pBack selects a backward
        /// direction. The distance is never kept in Params, only in the resolved target event.
        /// </summary>
        internal void decodeData(bool pLong, bool pBack)
        {
            Params.Clear();
            // Short form: only Data[1] is read, so the distance runs from 0 to 255. Long form:
            // Data[2] is the high byte, so Data[1]=0x10 and Data[2]=0x02 give 16 + 512 = 528.
            ushort jump = (ushort)Data[1];
            if (pLong)
                jump += (ushort)(Data[2] * 256);
            // For example, a forward short jump with Data[1]=5 sends a distance of 6 to the
            // search, while a backward one with the same byte sends 5.
            if (!pBack) // We don't count the jumping instruction as distance when reading it
                jump++;
            // Hands the adjusted distance and the direction to SearchTargetEvent, which turns them
            // into a target event in the script.
            SearchTargetEvent(jump, pBack);
        }
        /// <summary>
        /// Reverse of decodeData. CalculateJump works out the byte distance from the current
        /// target, and the result is written in the same byte order that decodeData reads.
        /// </summary>
        internal void encodeData(bool pLong, bool pBack)
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            ushort jump = CalculateJump(pLong);
            // When the distance is 0, the operand bytes keep the zeros from the new array.
            if (jump > 0)
            {
                Data[1] = (byte)(jump & 0xFF);
                // The short form writes only the low byte. checkProperties is what rejects
                // distances that would not fit.
                if (pLong)
                    Data[2] = (byte)(jump >> 8);
            }
        }
        #endregion

        /// <summary>
        /// Validates the target before encoding. It must exist, it must lie in the direction the
        /// opcode implies, and its distance must fit the operand width.
        /// </summary>
        internal void checkProperties(bool pLong, bool pBack)
        {
            CheckProperties();
            // Resolves Jump to the event stored in CurrentScript so its Address can be compared
            // with this event's Address.
            FF7EventObject target = CurrentScript[CurrentScript.IndexOf(Jump)];
            if (target == null)
                throw new FF7Exception("The Jump property targets nothing!");
            // A backward jump needs a target at a lower address, and a forward jump needs one at a
            // higher address. Equal addresses fail in both cases, so a jump can never target
            // itself here.
            if ((pBack && Address <= target.Address) || (!pBack && Address >= target.Address))
                throw new FF7Exception("The Jump property has a wrong way!");
            // Limits are 0xFF for the one-byte form and 0xFFFF for the two-byte form. For example,
            // a short forward jump at Address 10 to a target at 300 spans 290, which is over 255,
            // so it throws.
            if ((pBack && pLong && Address - target.Address > 0xFFFF)
                || (pBack && !pLong && Address - target.Address > 0xFF)
                || (!pBack && pLong && target.Address - Address > 0xFFFF)
                || (!pBack && !pLong && target.Address - Address > 0xFF))
                throw new FF7Exception("The Jump property is too high!");
        }

        /// <summary>
        /// Turns a backward jump with no open enclosing flow (FlowMasterId 0) into a loop parent:
        /// the jump is moved to sit just before its target, and Jump then points at the event
        /// after the jump's old slot.
        /// </summary>
        internal override void DecodeFlow()
        {
            // A jump with no unclosed gosub before it that points back on itself means it's an infinite loop
            if ((EventType == eventFlowTypes.JMP)
                && (FlowMasterId == 0)
                && (Jump != this)
                && ((OpCode == eventOpCodes.EVT_JMPB) || (OpCode == eventOpCodes.EVT_JMPBL))
                )
            {
                // Both indexes are taken before anything moves. Trace: [A,B,C,J,D] with J jumping
                // back to A gives current=3 and jump=0. After the remove and insert the list is
                // [J,A,B,C,D], and ++current=4 picks D, the event that followed J. If J was last,
                // JumpToEnd is set instead.
                int current = CurrentScript.IndexOf(this);
                int jump = CurrentScript.IndexOf(Jump);
                // From here on, the event prints as "Loop" and EncodeFlow will reverse this
                // rearrangement.
                EventType = eventFlowTypes.INFINITE_LOOP;
                // Change positions so that the jump target comes before it (fixes address reassignment)
                CurrentScript.Remove(this, true, true);
                // jump was taken before the removal; the target lies before this event, so
                // inserting at its index puts the jump directly before the target.
                CurrentScript.Insert(jump, this, true);

                if (current == CurrentScript.Count - 1) // Loop is at the end of script, so we target the end of script
                {
                    Jump = null; // Loading it again would raiase an error if we don't clear its target
                    JumpToEnd = true;
                }
                else
                    Jump = CurrentScript[++current];
                // Makes the loop event the parent of the events between it and its new Jump
                // target, so they form its body.
                IsParent = true;
            }
        }
        /// <summary>
        /// Undoes the flow-only forms before encoding. An ELSE goes back to being a plain jump, and
        /// a loop is moved back after its body so it becomes a backward jump again. Any other
        /// EventType is left unchanged.
        /// </summary>
        internal override void EncodeFlow()
        {
            switch (EventType)
            {
                // Only the type and the parent flag change here. The event stays where it is and
                // keeps its Jump target.
                case eventFlowTypes.ELSE: // Nothing to do anymore
                    EventType = eventFlowTypes.JMP;
                    IsParent = false;
                    break;
                // Trace for [J,A,B,C,D] with Jump=D: current=0 and move=4. After the remove the
                // list is [A,B,C,D], and inserting at 3 gives [A,B,C,J,D]. Jump then becomes
                // CurrentScript[0]=A, which restores the original backward jump. With JumpToEnd
                // set, [J,A,B,C] becomes [A,B,C,J] and Jump is A.
                case eventFlowTypes.INFINITE_LOOP:
                    // We need to move the event after its end jump (new spot before the next event)
                    // ... or at the end of script (if it was at the end of the script before)
                    int current = CurrentScript.IndexOf(this);
                    // Stays 0 when JumpToEnd is set, because the Add branch does not use it.
                    int move = 0;
                    if (!JumpToEnd) // Jump doesn't target end of script, so we need to keep its destination as it will change !
                        move = CurrentScript.IndexOf(Jump);
                    CurrentScript.Remove(this, true, true);
                    if (JumpToEnd)
                        CurrentScript.Add(this, false);
                    else
                        CurrentScript.Insert(--move, this, true);
                    // The slot this loop event held now holds the first event of its body, and
                    // that event is the backward jump's target.
                    Jump = CurrentScript[current];
                    // Back to an ordinary backward jump with a real target, so DataToString prints
                    // "Goto L…" again.
                    JumpToEnd = false;
                    EventType = eventFlowTypes.JMP;
                    IsParent = false;
                    break;
            }
        }
    }

    /// <summary>
    /// Jump to a point of the script (-128<x<128, x can be changed considering if there's a long version)
    /// </summary>
    public class EVT_JMPF : FF7EventJMP
    {
        #region DataToString
        public delegate String DataToStringFunc(EVT_JMPF pEvent);

        /// <summary>
        /// Uses the shared jump formatter from FF7EventJMP.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return pEvent.DataToString(); };
        #endregion

        /// <summary>
        /// Two bytes: the opcode and a one-byte distance.
        /// </summary>
        public EVT_JMPF()
            : base(eventOpCodes.EVT_JMPF, 2)
        {
        }

        #region Analysis of data and linking to parameters
        internal override void DecodeData()
        {
            // Short, forward: the distance is Data[1] alone, plus one.
            decodeData(false, false);
        }
        internal override void EncodeData()
        {
            encodeData(false, false);
        }
        #endregion

        internal void checkProperties()
        {
            // Applies the one-byte, forward rules, so the target must be 1 to 255 bytes ahead by
            // Address.
            checkProperties(false, false);
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
    #endregion

    #region Global variable events

    #region Scene change & memory clear
    /// <summary>
    /// Play an event as if it is a video with the game over title in entire black and a music, and then as if all the memory had been reset (memory changes before are lost)
    /// </summary>
    public class EVT_GAMEOVER : FF7EventObject
    {
        /// <summary>
        /// A single opcode byte with no operands.
        /// </summary>
        public EVT_GAMEOVER()
        {
            OpCode = eventOpCodes.EVT_GAMEOVER;
            Size = 1;
        }

        #region Analysis of data and linking to parameters
        internal override void DecodeData()
        {
            // Empties Params, since there is nothing to decode.
            Params.Clear();
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
        }
        #endregion

        /// <summary>
        /// Adds nothing to the inherited checks.
        /// </summary>
        internal override void CheckProperties()
        {
            base.CheckProperties();
        }
    }

    /// <summary>
    /// Sets the name of the current scene (2000-2200)
    /// </summary>
    public class EVT_MPNAM : FF7EventObject
    {
        #region DataToString
        public delegate String DataToStringFunc(EVT_MPNAM pEvent);

        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return pEvent.DefaultToString(); };
        #endregion

        /// <summary>
        /// Two bytes: the opcode and a one-byte message id.
        /// </summary>
        public EVT_MPNAM()
        {
            OpCode = eventOpCodes.EVT_MPNAM;
            Size = 2;
            _properties.Add("IdMessage");
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Message Id of the new name (2000-2200)")]
        [Description("Choose an existing message id to display as the scene name")]
        public byte IdMessage
        {
            // Fails if DecodeData has not yet added "IdMessage".
            get { return (byte)Params["IdMessage"]; }
            set { Params["IdMessage"] = value; }
        }

        #region Analysis of data and linking to parameters
        internal override void DecodeData()
        {
            Params.Clear();
            // The byte is stored as it is read.
            Params.Add("IdMessage", Data[1]);
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            Data[1] = IdMessage;
        }
        #endregion

        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
    #endregion

    /// <summary>
    /// Sets the colors used for the world map minimap
    /// </summary>
    public class EVT_SWCOL : FF7EventObject
    {
        /// <summary>
        /// Seven bytes: the opcode, two bytes that each pack two 4-bit bank numbers, then four
        /// one-byte operands in the order corner, red, green, blue.
        /// </summary>
        public EVT_SWCOL()
        {
            OpCode = eventOpCodes.EVT_SWCOL;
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

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Corner Color value")]
        [Description("Value of the variable's highest bit defines the action, lower bits define the color")]
        public StrVariables Corner
        {
            // Builds a new StrVariables from the bank and value stored under separate keys.
            // Changing the returned copy does not update Params; only the setter does.
            get { return new StrVariables((eventBanks)Params["BankCorner"], Params["ValueCorner"]); }
            set { Params["BankCorner"] = (ushort)value.bank; Params["ValueCorner"] = (ushort)value.address; }
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Red color value")]
        [Description("Value of the variable's highest bit defines the action, lower bits define the color")]
        public StrVariables Red
        {
            get { return new StrVariables((eventBanks)Params["BankRed"], Params["ValueRed"]); }
            set { Params["BankRed"] = (ushort)value.bank; Params["ValueRed"] = (ushort)value.address; }
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Green color value")]
        [Description("Value of the variable's highest bit defines the action, lower bits define the color")]
        public StrVariables Green
        {
            get { return new StrVariables((eventBanks)Params["BankGreen"], Params["ValueGreen"]); }
            set { Params["BankGreen"] = (ushort)value.bank; Params["ValueGreen"] = (ushort)value.address; }
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Blue Color value")]
        [Description("Value of the variable's highest bit defines the action, lower bits define the color")]
        public StrVariables Blue
        {
            get { return new StrVariables((eventBanks)Params["BankBlue"], Params["ValueBlue"]); }
            set { Params["BankBlue"] = (ushort)value.bank; Params["ValueBlue"] = (ushort)value.address; }
        }

        #region Analysis of data and linking to parameters
        internal override void DecodeData()
        {
            Params.Clear();
            // The high nibble of Data[1] is the corner bank and the low nibble is the red bank.
            // For example, 0x12 gives BankCorner 1 and BankRed 2. Data[2] is split the same way
            // for green and blue.
            Params.Add("BankCorner", (ushort)Data[1] >> 4);
            Params.Add("BankRed", (ushort)Data[1] & 0x0F);
            Params.Add("BankGreen", (ushort)Data[2] >> 4);
            Params.Add("BankBlue", (ushort)Data[2] & 0x0F);
            // Each color operand is one byte, at offsets 3 to 6 in field order.
            Params.Add("ValueCorner", DecodeOper(Data, 3, zlen.Z_BYTE));
            Params.Add("ValueRed", DecodeOper(Data, 4, zlen.Z_BYTE));
            Params.Add("ValueGreen", DecodeOper(Data, 5, zlen.Z_BYTE));
            Params.Add("ValueBlue", DecodeOper(Data, 6, zlen.Z_BYTE));
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> DataTmp = new List<byte>();
            DataTmp.Add((byte)OpCode);
            // Packs two bank numbers into one byte. For example, a corner bank of 1 and a red bank
            // of 2 give (1<<4)+2 = 0x12, the reverse of DecodeData. A bank above 15 would run into
            // the other nibble.
            DataTmp.Add((byte)(((byte)Corner.bank << 4) + (byte)Red.bank));
            DataTmp.Add((byte)(((byte)Green.bank << 4) + (byte)Blue.bank));
            // The operands are appended in the same order DecodeData reads them, so offsets 3 to 6
            // line up.
            DataTmp.AddRange(EncodeOper(Corner.address, zlen.Z_BYTE, false));
            DataTmp.AddRange(EncodeOper(Red.address, zlen.Z_BYTE, false));
            DataTmp.AddRange(EncodeOper(Green.address, zlen.Z_BYTE, false));
            DataTmp.AddRange(EncodeOper(Blue.address, zlen.Z_BYTE, false));
            // The final length comes from the list. It equals Size only when each EncodeOper call
            // returns exactly one byte.
            Data = DataTmp.ToArray();
        }
        #endregion

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
    #endregion

    #region Window Management (some are pure client events)
    /// <summary>
    /// Buckle in the main menu
    /// </summary>
    public class EVT_MMBUK : FF7EventObject
    {
        /// <summary>
        /// Two bytes: the opcode and a character id.
        /// </summary>
        public EVT_MMBUK()
        {
            OpCode = eventOpCodes.EVT_MMBUK;
            Size = 2;
            _properties.Add("Character");
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Character to buckle")]
        [Description("Choose if you want to buckle materia or armlets")]
        public eventPartyCharactersID Character
        {
            // Converts the stored number to the character enum. Values that have no name in the
            // enum still pass through unchanged.
            get { return (eventPartyCharactersID)Params["Character"]; }
            set { Params["Character"] = (byte)value; }
        }


        #region Analysis of data and linking to parameters
        internal override void DecodeData()
        {
            Params.Clear();
            // Stores the raw byte, so DecodeData and EncodeData round-trip any value.
            Params.Add("Character", Data[1]);
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            Data[1] = (byte)Character;
        }
        #endregion

        internal void checkProperties()
        {
            CheckProperties();
        }
    }

    /// <summary>
    /// Removes a party member from the active party (visible and in battle).
    /// Party will be libérée from the numerical order.
    /// </summary>
    public class EVT_JOIN : FF7EventObject
    {
        /// <summary>
        /// Two bytes: the opcode and a speed byte.
        /// </summary>
        public EVT_JOIN()
        {
            OpCode = eventOpCodes.EVT_JOIN;
            Size = 2;
            _properties.Add("Speed");
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Speed of decreasing")]
        [Description("The gradual decrease speed of the model before its deletion")]
        public byte Speed
        {
            get { return (byte)Params["Speed"]; }
            set { Params["Speed"] = value; }
        }

        #region Analysis of data and linking to parameters
        internal override void DecodeData()
        {
            Params.Clear();
            // The speed byte is stored unchanged and written back unchanged by EncodeData.
            Params.Add("Speed", Data[1]);
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            Data[1] = Speed;
        }
        #endregion

        internal void checkProperties()
        {
            CheckProperties();
        }
    }
    #endregion

    #region Various events
    /// <summary>
    /// Moves the current object to a absolute destination
    /// </summary>
    public class EVT_OFST : FF7EventObject
    {
        #region DataToString
        public delegate String DataToStringFunc(EVT_OFST pEvent);

        /// <summary>
        /// Every coordinate and the speed go through DecodeVariable. The movement type prints as
        /// its enum name.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return String.Format("MoveObjectTo( X={0}, Y={1}, Z={2}, Speed={3}, Type={4} )", pEvent.DecodeVariable(pEvent.X), pEvent.DecodeVariable(pEvent.Y), pEvent.DecodeVariable(pEvent.Z), pEvent.DecodeVariable(pEvent.Speed), pEvent.TypeMvt); };
        #endregion

        /// <summary>
        /// Twelve bytes: the opcode, two bytes of packed 4-bit banks (X and Y, then Z and Speed), a
        /// movement type byte, and four 16-bit operands at offsets 4, 6, 8 and 10.
        /// </summary>
        public EVT_OFST()
        {
            OpCode = eventOpCodes.EVT_OFST;
            Size = 12;
            _properties.Add("Type");
            _properties.Add("BankX");
            _properties.Add("BankY");
            _properties.Add("BankZ");
            _properties.Add("BankS");
            _properties.Add("ValueX");
            _properties.Add("ValueY");
            _properties.Add("ValueZ");
            _properties.Add("ValueS");
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Kind of movement")]
        [Description("Defines the way of searching for the point")]
        public eventMvtTypes TypeMvt
        {
            // The raw byte from offset 3 is read as an eventMvtTypes value.
            get { return (eventMvtTypes)Params["Type"]; }
            set { Params["Type"] = (byte)value; }
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Value of X position")]
        [Description("Defines the new position on X axis")]
        public StrVariables X
        {
            get { return new StrVariables((eventBanks)Params["BankX"], Params["ValueX"]); }
            set { Params["BankX"] = (ushort)value.bank; Params["ValueX"] = value.address; }
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Value of Y position")]
        [Description("Defines the new position on Y axis")]
        public StrVariables Y
        {
            get { return new StrVariables((eventBanks)Params["BankY"], Params["ValueY"]); }
            set { Params["BankY"] = (ushort)value.bank; Params["ValueY"] = value.address; }
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Value of Z position")]
        [Description("Defines the new position on Z axis")]
        public StrVariables Z
        {
            get { return new StrVariables((eventBanks)Params["BankZ"], Params["ValueZ"]); }
            set { Params["BankZ"] = (ushort)value.bank; Params["ValueZ"] = value.address; }
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Speed of moving")]
        [Description("The velocity of the movement, depending of the movement type")]
        public StrVariables Speed
        {
            get { return new StrVariables((eventBanks)Params["BankS"], Params["ValueS"]); }
            set { Params["BankS"] = (ushort)value.bank; Params["ValueS"] = value.address; }
        }

        #region Analysis of data and linking to parameters
        internal override void DecodeData()
        {
            Params.Clear();
            // Same nibble packing as EVT_SWCOL. Data[1] holds the banks for X (high nibble) and Y
            // (low nibble), and Data[2] holds them for Z and Speed.
            Params.Add("BankX", (ushort)Data[1] >> 4);
            Params.Add("BankY", (ushort)Data[1] & 0x0F);
            Params.Add("BankZ", (ushort)Data[2] >> 4);
            Params.Add("BankS", (ushort)Data[2] & 0x0F);
            Params.Add("Type", (int)Data[3]);
            // X, Y and Z pass true to DecodeOper and to EncodeOper, but Speed passes nothing and
            // false. Keep each field's flag the same on both sides, or values will not survive a
            // round trip.
            Params.Add("ValueX", DecodeOper(Data, 4, zlen.Z_WORD, true));
            Params.Add("ValueY", DecodeOper(Data, 6, zlen.Z_WORD, true));
            Params.Add("ValueZ", DecodeOper(Data, 8, zlen.Z_WORD, true));
            Params.Add("ValueS", DecodeOper(Data, 10, zlen.Z_WORD));
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> DataTmp = new List<byte>();
            DataTmp.Add((byte)OpCode);
            // The byte order must mirror DecodeData: the banks, then the type, then the operands
            // at the same offsets.
            DataTmp.Add((byte)(((byte)X.bank << 4) + (byte)Y.bank));
            DataTmp.Add((byte)(((byte)Z.bank << 4) + (byte)Speed.bank));
            DataTmp.Add((byte)TypeMvt);
            DataTmp.AddRange(EncodeOper(X.address, zlen.Z_WORD, true));
            DataTmp.AddRange(EncodeOper(Y.address, zlen.Z_WORD, true));
            DataTmp.AddRange(EncodeOper(Z.address, zlen.Z_WORD, true));
            DataTmp.AddRange(EncodeOper(Speed.address, zlen.Z_WORD, false));
            Data = DataTmp.ToArray();
        }
        #endregion

        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
    #endregion

    #region Background Areas (display priorities)
    /// <summary>
    /// Enables a part of a background (if existing in the .bgs file of the field)
    /// </summary>
    public class EVT_BGON : FF7EventObject
    {
        #region DataToString
        public delegate String DataToStringFunc(EVT_BGON pEvent);

        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return String.Format("ActivateBackgroundArea( Area={0}, Layer={1} )", pEvent.DecodeVariable(pEvent.BackgroundArea), pEvent.DecodeVariable(pEvent.Layer)); };
        #endregion

        /// <summary>
        /// Four bytes: the opcode, one packed bank byte (area in the high nibble, layer in the
        /// low), and two one-byte operands.
        /// </summary>
        public EVT_BGON()
        {
            OpCode = eventOpCodes.EVT_BGON;
            Size = 4;
            _properties.Add("BankX");
            _properties.Add("BankY");
            _properties.Add("ValueX");
            _properties.Add("ValueY");
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Background area to activate (MUST EXIST)")]
        [Description("Wrong values will crash the game")]
        public StrVariables BackgroundArea
        {
            // Stored under the keys "BankX" and "ValueX". Any code reading Params directly has to
            // use these keys, not the property name.
            get { return new StrVariables((eventBanks)Params["BankX"], Params["ValueX"]); }
            set { Params["BankX"] = (ushort)value.bank; Params["ValueX"] = value.address; }
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Priority of background (1-15, first is behind, last before foreground)")]
        [Description("The order is also by number of bg, but an enabled area has priority over one disabled")]
        public StrVariables Layer
        {
            get { return new StrVariables((eventBanks)Params["BankY"], Params["ValueY"]); }
            set { Params["BankY"] = (ushort)value.bank; Params["ValueY"] = value.address; }
        }

        #region Analysis of data and linking to parameters
        internal override void DecodeData()
        {
            Params.Clear();
            // Same nibble split as the other packed-bank events. For example, Data[1]=0x30 gives
            // area bank 3 and layer bank 0.
            Params.Add("BankX", (ushort)Data[1] >> 4);
            Params.Add("BankY", (ushort)Data[1] & 0x0F);
            Params.Add("ValueX", DecodeOper(Data, 2, zlen.Z_BYTE));
            Params.Add("ValueY", DecodeOper(Data, 3, zlen.Z_BYTE));
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];
            List<byte> DataTmp = new List<byte>();
            DataTmp.Add((byte)OpCode);
            DataTmp.Add((byte)(((byte)BackgroundArea.bank << 4) + (byte)Layer.bank));
            DataTmp.AddRange(EncodeOper(BackgroundArea.address, zlen.Z_BYTE, false));
            DataTmp.AddRange(EncodeOper(Layer.address, zlen.Z_BYTE, false));
            Data = DataTmp.ToArray();
        }
        #endregion

        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
    #endregion

    #region Mathematic operations
    /// <summary>
    /// Decrements a variable's value
    /// </summary>
    public class EVT_DEC2i : EVT_OPE2B
    {
        #region DataToString
        public new delegate String DataToStringFunc(EVT_DEC2i pEvent);

        /// <summary>
        /// For example, a destination that decodes to "Var[1][4]" prints "Var[1][4]--".
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return String.Format("{0}--", pEvent.DecodeVariable(pEvent.Destination)); };
        #endregion

        /// <summary>
        /// Three bytes. Destination and its encoding come from EVT_OPE2B.
        /// </summary>
        public EVT_DEC2i()
        {
            OpCode = eventOpCodes.EVT_DEC2i;
            Size = 3;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
    #endregion

    /// <summary>
    /// Bitwise AND between 2 word variables
    /// </summary>
    public class EVT_AND2 : EVT_OPEW
    {
        #region DataToString
        public new delegate String DataToStringFunc(EVT_AND2 pEvent);

        /// <summary>
        /// The destination is printed twice because it is both an input and the result, e.g. "A = A
        /// AND B".
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return String.Format("{0} = {1} AND {2}", pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Destination), pEvent.DecodeVariable(pEvent.Source)); };
        #endregion

        /// <summary>
        /// Five bytes. Destination, Source and their encoding come from EVT_OPEW.
        /// </summary>
        public EVT_AND2()
        {
            OpCode = eventOpCodes.EVT_AND2;
            Size = 5;
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }

    #region Window Management (some are pure client events)
    /// <summary>
    /// Defines a window mode and whether or not it has permanent mode to to close
    /// </summary>
    public class EVT_WMODE : FF7EventObject
    {
        #region DataToString
        public delegate String DataToStringFunc(EVT_WMODE pEvent);

        /// <summary>
        /// AllowClosing is printed as the inverse of DisableClosing, so a stored 1 shows
        /// AllowClosing=False.
        /// </summary>
        public static DataToStringFunc DataToStringPrototype = (pEvent) => { return String.Format("SetWindowMode( W{0}, Mode={1}, AllowClosing={2} )", pEvent.IdWindow, pEvent.Mode, !pEvent.DisableClosing); };
        #endregion

        /// <summary>
        /// Four bytes: the opcode, then the window id, the mode and the permanency flag, one byte
        /// each.
        /// </summary>
        public EVT_WMODE()
        {
            OpCode = eventOpCodes.EVT_WMODE;
            Size = 4;
            _properties.Add("IdWindow");
            _properties.Add("Mode");
            _properties.Add("Permanency");
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Window Id")]
        [Description("Id of the window where you apply the mode")]
        public byte IdWindow
        {
            get { return (byte)Params["IdWindow"]; }
            set { Params["IdWindow"] = value; }
        }

        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Window Mode")]
        [Description("Kind of window mode to use for The window")]
        public eventWindowMode Mode
        {
            get { return (eventWindowMode)Params["Mode"]; }
            set { Params["Mode"] = (byte)value; }
        }

        /// <summary>
        /// True means the window can't be closed after set in append mode (0), opposite case if False
        /// </summary>
        [Browsable(true)]
        [Category(Soldier.SoldierResources.CategoryEventData)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(" Can't close this window")]
        [Description("Defines if the window can be closed once set the \"Append\" mode")]
        public bool DisableClosing
        {
            // Only exactly 1 reads as true. A decoded 2 reads false, yet EncodeData writes the 2
            // back unchanged unless this setter is used.
            get { return Params["Permanency"] == 1; }
            set { Params["Permanency"] = (value ? 1 : 0); }
        }

        #region Analysis of data and linking to parameters
        internal override void DecodeData()
        {
            Params.Clear();
            // Each byte is stored as an int, and EncodeData narrows it back to a byte.
            Params.Add("IdWindow", (int)Data[1]);
            Params.Add("Mode", (int)Data[2]);
            Params.Add("Permanency", (int)Data[3]);
        }
        internal override void EncodeData()
        {
            Data = new byte[Size];
            Data[0] = (byte)OpCode;
            // Reads Params rather than the typed properties, so the decoded raw bytes are written
            // back unchanged.
            Data[1] = (byte)Params["IdWindow"];
            Data[2] = (byte)Params["Mode"];
            Data[3] = (byte)Params["Permanency"];
        }
        #endregion

        internal void checkProperties()
        {
            CheckProperties();
        }

        public override string ToString()
        {
            return DataToStringPrototype(this);
        }
    }
    #endregion
}
