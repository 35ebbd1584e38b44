/*
 * Carries a two-byte event whose single parameter byte is a party member ID, read and written
 * through PartyMember as an eventPartyMembersID.
 */
namespace soldier.Events
{
	public class EVT_PMOVA : FF7EventObject
	{
		public EVT_PMOVA()
		{
			this.OpCode = eventOpCodes.EVT_PMOVA;
			this.Size = 2;
			this._properties.Add("Party");
		}

		#region Accessors
		public eventPartyMembersID PartyMember
		{
			get { return (eventPartyMembersID)(int)(long)Params["Party"]; }
			// The setter keeps only the low byte of the enum value, since EncodeData writes a
			// single byte.
			set { Params["Party"] = (long)(byte)(int)value; }
		}
		#endregion


		#region Conversion entry / event
		internal override void DecodeData()
		{
			Params.Clear();
			Params.Add("Party", Data[1]);
		}

		internal override void EncodeData()
		{
			Data = new byte[Size];
			Data[0] = (byte)OpCode;
			Data[1] = (byte)Params["Party"];
		}

		internal void checkProperties()
		{
			base.CheckProperties();
		}
		#endregion
	}
}
