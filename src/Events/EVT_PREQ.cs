/*
 * Models a three-byte call event naming a party member, a script number and a priority, where
 * script and priority share one byte. DecodeData unpacks Params from Data, the typed properties
 * wrap Params, and EncodeData repacks them.
 */
namespace soldier.Events
{
	public class EVT_PREQ : FF7EventObject
	{
		public delegate string DataToStringFunc(EVT_PREQ pEvent);
		/// <summary>
		/// This shows the called script, ScriptId.
		/// </summary>
		public static DataToStringFunc DataToStringPrototype = delegate(EVT_PREQ pEvent) { return string.Format("Call {0}[{1}] at priority {2} (NO_WAIT)", pEvent.PartyMember, pEvent.ScriptId, pEvent.Priority); };

		public EVT_PREQ() : base()
        {
            this.OpCode = eventOpCodes.EVT_PREQ;
            this.Size = 3;

			this._properties.Add("PartyMember");
			this._properties.Add("Script");
			this._properties.Add("Priority");

			this.EventType = eventFlowTypes.GOSUB;
		}

		public eventPartyMembersID PartyMember
		{
			get {return (eventPartyMembersID)this.Params["PartyMember"];}
			set {this.Params["PartyMember"] = (byte)value;}
		}

		public byte ScriptId
		{
			get { return (byte)this.Params["Script"]; }
			set { this.Params["Script"] = value; }
		}

		public byte Priority
		{
			get {return (byte)this.Params["Priority"];}
			set {this.Params["Priority"] = value;}
		}

		internal override void DecodeData()
		{
			this.Params.Clear();
			this.Params.Add("PartyMember", this.Data[1]);
			// Byte 2 keeps the script number in its low five bits (0 to 31) and the priority in
			// its top three bits (0 to 7); e.g. 0x43 decodes to script 3, priority 2.
			this.Params.Add("Script", this.Data[2] & 0x1F);
			this.Params.Add("Priority", this.Data[2] >> 5);
		}

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
			this.Data[0] = (byte)this.OpCode;
			this.Data[1] = (byte)this.PartyMember;
            // This is the inverse of the unpacking: script 3 with priority 2 gives 3 + (2 << 5) =
            // 67, which is 0x43. ScriptId must stay within 0 to 31 and Priority within 0 to 7 for
            // the value to round-trip.
            this.Data[ 2 ] = (byte)( this.ScriptId + ( this.Priority << 5 ) );
		}

        internal void checkProperties()
        {
            base.CheckProperties();
        }

		public override string ToString()
		{
			return DataToStringPrototype(this);
		}
	}
}
