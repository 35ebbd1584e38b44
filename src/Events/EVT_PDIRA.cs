/*
 * Models a two-byte event holding one party member id in Params under the key Party. It has no
 * ToString override, so its text comes from the base class.
 */
namespace soldier.Events
{
    public class EVT_PDIRA : FF7EventObject
    {
        public EVT_PDIRA() : base()
        {
            OpCode = eventOpCodes.EVT_PDIRA;
            this.Size = 2;

            this._properties.Add( "Party" );
        }

        public eventPartyMembersID PartyMember
        {
            // Any stored byte casts to the enum, even a byte with no named member.
            get { return (eventPartyMembersID)Params["Party"]; }
            set { Params["Party"] = (byte)value; }
        }

        internal override void DecodeData()
        {
            this.Params.Clear();
            this.Params.Add( "Party", Data[1] );
        }

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size];
            this.Data[0] = (byte)OpCode;
            this.Data[1] = (byte)Params["Party"];
        }

        internal void checkProperties()
        {
            base.CheckProperties();
        }
    }
}
