/*
 * Represents a 3-byte IF event that tests one party character, with a single-byte forward offset
 * to the end of its block. The character id lives in byte 1 and the offset in byte 2. DecodeFlow
 * turns a forward jump that ends the block into its ELSE, and ToString renders If
 * PartyMemberAvailable( character ).
 */
using System;

namespace soldier.Events
{
    public class EVT_IFMEMBQ : FF7EventObjectFlow
    {
        public EVT_IFMEMBQ()
            : base()
        {
            this.OpCode = eventOpCodes.EVT_IFMEMBQ;
            this.Size = 3;

            this._properties.Add("Character");

            this.IsParent = true;
            this.EventType = eventFlowTypes.IF;
        }

        public eventPartyCharactersID CharacterID
        {
            get { return (eventPartyCharactersID)this.Params["Character"]; }
            set { this.Params["Character"] = (byte)value; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add("Character", this.Data[1]);
			// The offset is biased by 2, the index of its own byte, before SearchTargetEvent
			// receives it.
			ushort Lbl = this.Data[2];
			Lbl += 2;
            this.SearchTargetEvent(Lbl);
        }
        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)this.OpCode;
            this.Data[1] = (byte)this.CharacterID;
			// A zero result from CalculateJump leaves byte 2 at 0; otherwise only its low 8 bits
			// fit.
			ushort PosKO = this.CalculateJump();
			if( PosKO > 0 )
				this.Data[2] = (byte)(PosKO & 0xFF);
        }
		
		internal void checkProperties()
		{
			base.CheckProperties();
		}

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
				// The block is taken to end just before the jump target, or at the script's final
				// event when Jump is null.
				evtLast = this.CurrentScript[this.CurrentScript.IndexOf(this.Jump) - 1];
				evtNJump = this.Jump;
			}
			else
				evtLast = this.CurrentScript[this.CurrentScript.Count - 1];
			if( evtLast.OpCode == eventOpCodes.EVT_JMPF || evtLast.OpCode == eventOpCodes.EVT_JMPFL )
			{
				evtLast.EventType = eventFlowTypes.ELSE;
				evtLast.IsParent = true;
				evtLast.FlowMasterId = this.Id;
			}
        }

        public delegate String DataToStringFunc( EVT_IFMEMBQ pEvent );
        public static DataToStringFunc DataToStringPrototype = delegate(EVT_IFMEMBQ pEvent)
        {

            return String.Format("If PartyMemberAvailable( {0} )", pEvent.CharacterID);
        };

        public override String ToString()
        {
            return EVT_IFMEMBQ.DataToStringPrototype(this);
        }
    }
}
