/*
 * Implements the common logic of conditional events that compare two operands and carry a forward
 * jump offset, parameterised by operand size, the sign of the second operand and the jump width.
 * DecodeData and EncodeData convert between raw bytes and Params, CheckProperties validates the
 * operands and jump distance, and DataToString picks a label from the flow type and any
 * neighbouring IFs. DecodeFlow folds the surrounding raw jumps into DO_UNTIL, ELSE_IF, ELSE or
 * WHILE structures, EncodeFlow regenerates those jumps and resets the type to IF, and OnRemove
 * unwinds the links when the event is deleted.
 */
using System;
using System.Collections.Generic;

namespace soldier.Events
{
    public abstract class FF7EventIF : FF7EventObjectFlow
    {
        /// <summary>
        /// Subclasses pass their opcode and byte size. Each instance starts as a block-opening IF,
        /// which DecodeFlow may later reclassify.
        /// </summary>
        internal FF7EventIF( eventOpCodes pOpCode, ushort pSize )
            : base()
        {
            this.OpCode = pOpCode;
            this.Size = pSize;

            this._properties.Add( "FirstBank" );
            this._properties.Add( "SecondBank" );
            this._properties.Add( "FirstValue" );
            this._properties.Add( "SecondValue" );
            this._properties.Add( "Condition" );

            this.IsParent = true;
            this.EventType = eventFlowTypes.IF;
        }

        /// <summary>
        /// The first operand is rebuilt from the FirstBank and FirstValue params on each read, and
        /// setting it writes both entries.
        /// </summary>
        public StrVariables FirstValue
        {
            get
            {
                return new StrVariables( (eventBanks)this.Params[ "FirstBank" ], this.Params[ "FirstValue" ] );
            }

            set
            {
                this.Params[ "FirstBank" ] = (ushort)value.bank;
                this.Params[ "FirstValue" ] = (ushort)value.address;
            }
        }

        public StrVariables SecondValue
        {
            get
            {
                return new StrVariables( (eventBanks)this.Params[ "SecondBank" ], this.Params[ "SecondValue" ] );
            }

            set
            {
                this.Params[ "SecondBank" ] = (ushort)value.bank;
                this.Params[ "SecondValue" ] = (ushort)value.address;
            }
        }

        /// <summary>
        /// Stored as an int in Params and cast back to eventConditions on read; EncodeData writes
        /// it as a single byte.
        /// </summary>
        public eventConditions Condition
        {
            get
            {
                return (eventConditions)this.Params[ "Condition" ];
            }

            set
            {
                this.Params[ "Condition" ] = (int)value;
            }
        }

        /// <summary>
        /// Builds the display text: it picks a label from EventType and the neighbouring events,
        /// then replaces [P1] with the condition rendered from the two operand strings.
        /// </summary>
        protected string DataToString( string pCh, string pFirst, string pSecond )
        {
            string s = pCh;
                   s = "If ( [P1] ) Then";
            // Later checks win: DO_UNTIL, ELSE_IF and WHILE replace the default IF label, and the
            // two neighbour checks below can then override an IF label.
            if ( this.EventType == eventFlowTypes.DO_UNTIL )
                s = "Do...Until ( [P1] )";
            if ( this.EventType == eventFlowTypes.ELSE_IF )
                s = "ElseIf ( [P1] ) Then";
            if ( this.EventType == eventFlowTypes.WHILE )
                s = "While ( [P1] ) Do";
            // An IF followed directly by another IF with the same target drops Then, because the
            // next IF continues the same test. This check reads the event after this one, so this
            // IF is expected not to be last in CurrentScript.
            if ( ( this.EventType == eventFlowTypes.IF ) && ( this.CurrentScript[ this.CurrentScript.IndexOf(this) + 1 ].GetType().BaseType.Name == "FF7EventIF" ) && ( this.Jump == ((FF7EventObjectFlow)this.CurrentScript[ this.CurrentScript.IndexOf(this) + 1 ]).Jump ) )
                s = "If ( [P1] )";
            // An IF preceded by an IF with the same target prints as And; e.g. two adjacent IFs
            // that both jump to X render as If ( a ) followed by And ( b ) Then. This check runs
            // last, so an IF with such neighbours on both sides shows And.
            if ( ( this.EventType == eventFlowTypes.IF ) && ( this.CurrentScript.IndexOf(this) > 0 ) && ( this.CurrentScript[ this.CurrentScript.IndexOf(this) - 1 ].GetType().BaseType.Name == "FF7EventIF" ) && ( this.Jump == ((FF7EventObjectFlow)this.CurrentScript[ this.CurrentScript.IndexOf(this) - 1 ]).Jump ) )
                s = "And ( [P1] ) Then";

            // The label's [P1] becomes the rendered comparison of the two operands under
            // Condition.
            s = s.Replace( "[P1]", FF7EventIF.DecodeCondition( pFirst, pSecond, this.Condition ) );

            return s;
        }

        /// <summary>
        /// Reads the shared layout: opcode, bank byte, first operand, second operand, condition,
        /// then a one- or two-byte jump. pSize sets the operand width, pSign whether the second
        /// operand is signed, and pLong whether the jump has a high byte.
        /// </summary>
        internal void DecodeData( zlen pSize, bool pSign, bool pLong )
        {
            ushort jump = 0;

            this.Params.Clear();
            // The first operand's bank is the high nibble and the second's the low nibble; e.g.
            // 0x21 gives banks 2 and 1.
            this.Params.Add( "FirstBank", this.Data[ 1 ] >> 4 );
            this.Params.Add( "SecondBank", this.Data[ 1 ] & 15 );
            switch ( pSize ) {
                case zlen.Z_BYTE:
                    this.Params.Add( "FirstValue", DecodeOper( this.Data, 2, zlen.Z_BYTE, false ) );
                    this.Params.Add( "SecondValue", DecodeOper( this.Data, 3, zlen.Z_BYTE, pSign ) );
                    this.Params.Add( "Condition", this.Data[ 4 ] );
                    // The stored offset is relative to byte 5, so adding 5 makes it count from the
                    // event's start: a stored 0x10 gives 21, and with pLong the bytes 0x10, 0x01
                    // give 0x110 + 5 = 277.
                    jump = (ushort)( this.Data[ 5 ] );
                    if ( pLong )
                        jump += (ushort)( this.Data[ 6 ] * 256 );
                    jump += 5;
                    break;
                case zlen.Z_WORD:
                    this.Params.Add( "FirstValue", DecodeOper( this.Data, 2, zlen.Z_WORD, false ) );
                    this.Params.Add( "SecondValue", DecodeOper( this.Data, 4, zlen.Z_WORD, pSign ) );
                    this.Params.Add( "Condition", this.Data[ 6 ] );
                    // Word operands push the jump to byte 7, so 7 is added instead; e.g. an
                    // EVT_IFUW with a stored 0x20 gives 39.
                    jump = (ushort)( this.Data[ 7 ] );
                    if ( pLong )
                        jump += (ushort)( this.Data[ 8 ] * 256 );        
                    jump += 7;
                    break;
                default:
                    // Only byte and word operands exist; any other size throws with Params only
                    // partly filled.
                    throw new FF7Exception( eErrorCodes.ILLEGAL_SIZE, "Illegal size!" );
            }

            // The offset, now measured from the start of this event (CheckProperties checks the
            // same distance minus 5 or 7), is handed to SearchTargetEvent.
            this.SearchTargetEvent( jump, false );
        }

        /// <summary>
        /// Writes the layout DecodeData reads. The jump value comes from CalculateJump, so Jump
        /// should already point at a later event, as CheckProperties requires.
        /// </summary>
        internal void EncodeData( zlen pSize, bool pSign, bool pLong )
        {
            ushort jump = 0;

            this.Data = new byte[ this.Size ];

            List<byte> arr = new List<byte>();
            arr.Add( (byte)this.OpCode );
            // The first bank goes into the high nibble now, and the second bank is added to the
            // low nibble after the first operand is appended; e.g. banks 2 and 1 give 0x21.
            arr.Add( (byte)( (ushort)this.FirstValue.bank << 4 ) );
            arr.AddRange( EncodeOper( this.FirstValue.address, pSize, false ) );
            arr[ 1 ] += (byte)(ushort)this.SecondValue.bank;                  
            arr.AddRange( EncodeOper( this.SecondValue.address, pSize, pSign ) );            
            arr.Add( (byte)this.Condition );
            // The jump is written low byte first, with the high byte only when pLong, matching
            // DecodeData's Data[n] + Data[n+1] * 256.
            jump = this.CalculateJump( pLong );
            arr.Add( (byte)( jump & 0xFF ) );
            if ( pLong )
                arr.Add( (byte)( jump >> 8 ) );
            
            this.Data = arr.ToArray();
        }

        /// <summary>
        /// Validates before encoding: it runs the base checks and requires a variable as the first
        /// operand, a second-operand constant within range, no word-bank variable in a byte
        /// comparison, and a forward jump short enough for the offset field.
        /// </summary>
        internal void CheckProperties( zlen pSize, bool pSign, bool pLong )
        {
            FF7EventObject to;

            base.CheckProperties();

            // Bank NONE marks a literal value, which the first operand may not be.
            if ( this.FirstValue.bank == eventBanks.NONE )
                throw new FF7Exception( "The first operand must be a variable!" );

            // Check the bank
            if ( this.SecondValue.bank == eventBanks.NONE ) {
                // With bank NONE, the address is the literal and must fit the operand type; e.g. a
                // signed byte allows -128 to 127, so 200 is rejected, while an unsigned word
                // allows 0 to 65535.
                if ( ( pSize == zlen.Z_BYTE ) && ( pSign == true ) && ( ( this.SecondValue.address < sbyte.MinValue ) || ( this.SecondValue.address > sbyte.MaxValue ) ) )
                    throw new FF7Exception( "[FF7EventIF:checkProperties] Illegal value for the second operand!" );
                else if ( ( pSize == zlen.Z_BYTE ) && ( pSign == false ) && ( ( this.SecondValue.address < byte.MinValue ) || ( this.SecondValue.address > byte.MaxValue ) ) )
                    throw new FF7Exception( "[FF7EventIF:checkProperties] Illegal value for the second operand!" );
                else if ( ( pSize == zlen.Z_WORD ) && ( pSign == true ) && ( ( this.SecondValue.address < short.MinValue ) || ( this.SecondValue.address > short.MaxValue ) ) )
                    throw new FF7Exception( "[FF7EventIF:checkProperties] Illegal value for the second operand!" );
                else if ( ( pSize == zlen.Z_WORD ) && ( pSign == false ) && ( ( this.SecondValue.address < ushort.MinValue ) || ( this.SecondValue.address > ushort.MaxValue ) ) )
                    throw new FF7Exception( "[FF7EventIF:checkProperties] Illegal value for the second operand!" );
            }

            // Check for 16-bits variable in the operand
            if ( ( pSize == zlen.Z_BYTE ) && ( ( this.SecondValue.bank == eventBanks.GWORD2 ) || ( this.SecondValue.bank == eventBanks.GWORD4 ) || ( this.SecondValue.bank == eventBanks.GWORDC ) || ( this.SecondValue.bank == eventBanks.GWORDE ) || ( this.SecondValue.bank == eventBanks.GWORDF ) ) )
                throw new FF7Exception( "[FF7EventIF:checkProperties] Second operand should be a byte value!" );

            // The target must be set and must resolve to an event in CurrentScript.
            if ( this.Jump == null )
                throw new FF7Exception( "[FF7EventIF:checkProperties] The Jump property is empty!" );
            to = this.CurrentScript[ this.CurrentScript.IndexOf( this.Jump ) ];
            if ( to == null )
                throw new FF7Exception( "[FF7EventIF:checkProperties] The Jump property targets nothing!" );
            // Only forward jumps pass. The distance minus the 5 or 7 that DecodeData adds back
            // must then fit one byte, or two bytes with pLong; e.g. a short byte-form IF at
            // address 100 cannot reach 400, because 295 > 255.
            if ( this.Address >= to.Address )
                throw new FF7Exception( "[FF7EventIF:checkProperties] The Jump property has a wrong way!" );

            // Check for jump value
            if ( ( ( pSize == zlen.Z_BYTE ) && ( pLong == true ) && ( to.Address - this.Address - 5 > 0xFFFF ) )
                || ( ( pSize == zlen.Z_BYTE ) && ( pLong == false ) && ( to.Address - this.Address - 5 > 0xFF ) )
                || ( ( pSize == zlen.Z_WORD ) && ( pLong == true ) && ( to.Address - this.Address - 7 > 0xFFFF ) )
                || ( ( pSize == zlen.Z_WORD ) && ( pLong == false ) && ( to.Address - this.Address - 7 > 0xFF ) ) )
                throw new FF7Exception( "[FF7EventIF:checkProperties] The Jump property is too high!" );
        }

        /// <summary>
        /// Run on a decoded IF to recognise structured flow from the raw jumps around its target.
        /// scrJumpP is the event just before the target, or the last event when Jump is null. The
        /// tests run in order and the first match returns; when none match, the IF keeps its type.
        /// </summary>
        internal override void DecodeFlow()
        {
            FF7EventObject scrCur, scrNext, scrJumpP;
            FF7EventObject scrJump;

            scrCur = ( this.CurrentScript.IndexOf( this ) > 0 ) ? this.CurrentScript[ this.CurrentScript.IndexOf( this ) - 1 ] : null;
            scrNext = this.CurrentScript[ this.CurrentScript.IndexOf( this ) + 1 ];
            if ( this.Jump != null ) {
                scrJumpP = this.CurrentScript[ this.CurrentScript.IndexOf( this.Jump ) - 1 ];
                scrJump = this.Jump;
            }
            else {
                scrJumpP = this.CurrentScript[ this.CurrentScript.Count - 1 ];
                scrJump = null;
            }

            // Test: this event is FF7EventParentIF and the type of the previous event is FF7EventParentJMP with correct parameters (it's a "Do...Until" else it's an "If")
            if ( ( scrJump != null ) && ( ( scrJump.OpCode == eventOpCodes.EVT_JMPB ) || ( scrJump.OpCode == eventOpCodes.EVT_JMPBL ) ) && ( this.CurrentScript.IndexOf( scrJump.Params[ "Jump" ] ) <= this.CurrentScript.IndexOf( this ) ) && ( ( scrJumpP.OpCode == eventOpCodes.EVT_JMPF ) || ( scrJumpP.OpCode == eventOpCodes.EVT_JMPFL ) ) && ( this.CurrentScript.IndexOf( scrJumpP.Params[ "Jump" ] ) == this.CurrentScript.IndexOf( this.Jump ) + 1 ) ) {
                // Do...Until: the target is a backward jump to this IF or earlier, and just before
                // it sits a forward jump that lands right after that backward jump. The IF's Jump
                // becomes the loop body, or, when the body is empty, the forward jump's own
                // target.
                this.Jump = scrNext;
                if ( scrNext == scrJumpP )
                    this.Jump = ( (FF7EventJMP)scrJumpP ).Jump;
                // The IF moves to the loop start unless it already is the start; both raw jumps
                // are then removed.
                if ( scrJump.Params[ "Jump" ] != this.Id ) {
                    this.CurrentScript.Remove( this, false, false );
                    this.CurrentScript.Insert( this.CurrentScript.IndexOf( scrJump.Params[ "Jump" ] ), this, true );
                }
                this.CurrentScript.Remove( scrJumpP, true, true );
                this.CurrentScript.Remove( scrJump, true, true );

                this.EventType = eventFlowTypes.DO_UNTIL;
                return;
            }

            // Test: this event is FF7EventParentBLOCK and the type of the previous event is FF7EventParentELSE/FF7EventParentJMP (it's a "ElseIf" else it's an "If")
            if ( ( ( scrJumpP.OpCode == eventOpCodes.EVT_JMPF ) || ( scrJumpP.OpCode == eventOpCodes.EVT_JMPFL ) ) && ( this.Jump != null ) && ( this.Jump.EventType == eventFlowTypes.IF ) ) {
                // Else-if: a forward jump sits before the target and the target is itself an IF.
                // The jump is dropped, and the target (not this event) becomes ELSE_IF.
                this.CurrentScript.Remove( scrJumpP, true, true );
                this.Jump.EventType = eventFlowTypes.ELSE_IF;
                return;
            }

            // Test: FF7EventParentELSE = previous event is FF7EventParentJMP, and Jump is at CurrentScript.IndexOf(this) + 1
            if ( ( scrJumpP.OpCode == eventOpCodes.EVT_JMPF ) || ( scrJumpP.OpCode == eventOpCodes.EVT_JMPFL ) ) {
                // Else: a forward jump before a target that is not an IF is kept, but becomes an
                // ELSE block owned by this IF through FlowMasterId.
                scrJumpP.EventType = eventFlowTypes.ELSE;
                scrJumpP.IsParent = true;
                scrJumpP.FlowMasterId = this.Id;
                return;
            }

            // Test: FF7EventParentWHILE = previous event is a backward jump to this event
            if ( ( scrJumpP.OpCode == eventOpCodes.EVT_JMPB ) || ( scrJumpP.OpCode == eventOpCodes.EVT_JMPBL ) ) {
                // While: a backward jump before the target that returns to this IF is removed, and
                // the IF becomes the loop head; a backward jump to anywhere else leaves the IF
                // unchanged.
                if ( scrJumpP.Params[ "Jump" ] == this.Id ) {
                    this.CurrentScript.Remove( scrJumpP, true, true );
                    this.EventType = eventFlowTypes.WHILE;
                    return;
                }
            }
        }

        /// <summary>
        /// The inverse of DecodeFlow, run before encoding: it re-creates the raw jumps each
        /// structured type needs and sets EventType back to IF. When Jump is the very next event
        /// the body is empty, so scrNext and scrJumpP are cleared.
        /// </summary>
        internal override void EncodeFlow()
        {
            FF7EventObject scrCur, scrNext, scrJumpP;
            FF7EventObject scrJump;

            scrCur = ( this.CurrentScript.IndexOf( this ) > 0 ) ? this.CurrentScript[ this.CurrentScript.IndexOf( this ) - 1 ] : null;
            scrNext = this.CurrentScript[ this.CurrentScript.IndexOf( this ) + 1 ];
            if ( this.Jump != null )
                scrJumpP = this.CurrentScript[ this.CurrentScript.IndexOf( this.Jump ) - 1 ];
            else
                scrJumpP = this.CurrentScript[ this.CurrentScript.Count - 1 ];

            if ( this.Jump == scrNext ) {
                scrNext = null;
                scrJumpP = null;
            }

            scrJump = this.Jump;

            switch ( this.EventType ) {
                case eventFlowTypes.DO_UNTIL: {
                    // Produces the layout body, this IF, a forward jump to the old target, a
                    // backward jump to the body start (or to this IF if the body is empty), then
                    // the old target.
                    EVT_JMPB jmpb = new EVT_JMPB();
                    jmpb.Jump = ( scrNext == null ) ? this : scrNext;
                    this.CurrentScript.Insert( this.CurrentScript.IndexOf( scrJump ), jmpb, false );
                    EVT_JMPF jmpf = new EVT_JMPF();
                    jmpf.Jump = scrJump;
                    this.CurrentScript.Insert( this.CurrentScript.IndexOf( jmpb ), jmpf, false );
                    this.CurrentScript.Remove( this, false, false );
                    this.CurrentScript.Insert( this.CurrentScript.IndexOf( jmpf ), this, false );
                    // The loop ends only once Flags holds nothing but jmpb's id, so each
                    // assignment that points a flagged event at the body start has to take that
                    // event's id out of Flags.
                    while ( ( jmpb.Jump != this ) && ( this.Flags.Count > ( ( this.Flags.IndexOf( (long)jmpb.Id ) > -1 ) ? 1 : 0 ) ) ) {
                        ( (FF7EventObjectFlow)this.CurrentScript.Get( this.Flags[ ( this.Flags.IndexOf( (long)jmpb.Id ) == 0 ) ? 1 : 0 ] ) ).Jump = jmpb.Jump;
                    }

                    // The IF now targets the backward jump, so falling through reaches the forward
                    // jump that leaves the loop.
                    this.Jump = jmpb;
                    this.EventType = eventFlowTypes.IF;

                    break;
                }

                case eventFlowTypes.ELSE_IF: {
                    // Else-if: a forward jump placed just before this IF ends the previous block.
                    // It takes this IF's target, or, when the event before that target is an ELSE,
                    // that ELSE's Jump and JumpToEnd.
                    EVT_JMPF jmpf = new EVT_JMPF();
                    jmpf.Jump = this.Jump;
                    if ( ( scrJumpP != null ) && ( scrJumpP.EventType == eventFlowTypes.ELSE ) ) {
                        jmpf.Jump = ( (FF7EventObjectFlow)scrJumpP ).Jump;
                        jmpf.JumpToEnd = ( (FF7EventObjectFlow)scrJumpP ).JumpToEnd;
                    }
                    this.CurrentScript.Insert( this.CurrentScript.IndexOf( this ), jmpf, false );
                    this.EventType = eventFlowTypes.IF;

                    break;
                }

                case eventFlowTypes.WHILE: {
                    // While: a backward jump to this IF is placed just before the target, closing
                    // the loop body.
                    EVT_JMPB jmpb = new EVT_JMPB();
                    jmpb.Jump = this;
                    this.CurrentScript.Insert( this.CurrentScript.IndexOf( this.Jump ), jmpb, false );
                    this.EventType = eventFlowTypes.IF;

                    break;
                }
            }
        }

        /// <summary>
        /// Unwinds this IF's flow links as it leaves the script; only the IF and ELSE_IF types act.
        /// </summary>
        internal override void OnRemove()
        {
            FF7EventObject scrCur, scrNext, scrJumpP;
            FF7EventObject scrJump;

            scrCur = ( this.CurrentScript.IndexOf( this ) > 0 ) ? this.CurrentScript[ this.CurrentScript.IndexOf( this ) - 1 ] : null;
            scrNext = this.CurrentScript[ this.CurrentScript.IndexOf( this ) + 1 ];
            scrJump = this.Jump;

            switch ( this.EventType ) {
                case eventFlowTypes.IF:
                    // An IF to the end of the script has no target block to unwind.
                    if ( this.Jump == null )
                        break;
                    // With the parent IF gone, a following else-if stands alone as an IF, and an
                    // else (the jump just before the target, as DecodeFlow marks it) goes back to
                    // a plain jump.
                    if ( this.Jump.EventType == eventFlowTypes.ELSE_IF )
                        this.Jump.EventType = eventFlowTypes.IF;
                    scrJumpP = this.CurrentScript[ this.CurrentScript.IndexOf( this.Jump ) - 1 ];
                    if ( scrJumpP.EventType == eventFlowTypes.ELSE ) {
                        scrJumpP.EventType = eventFlowTypes.JMP;
                        scrJumpP.IsParent = false;
                    }
                    break;

                case eventFlowTypes.ELSE_IF:
                    // Each event listed in Flags is pointed at the event after this one, or at the
                    // one before if this is last; the loop ends only as those reassignments empty
                    // Flags.
                    while ( this.Flags.Count > 0 ) {
                        long eventId = this.Flags[ 0 ];
                        int pos = this.CurrentScript.IndexOf( this );
                        ( (FF7EventObjectFlow)this.CurrentScript.Get( eventId ) ).Jump = ( ( pos < this.CurrentScript.Count - 1 ) ? ( this.CurrentScript[ pos + 1 ] ) : ( this.CurrentScript[ pos - 1 ] ) );
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
