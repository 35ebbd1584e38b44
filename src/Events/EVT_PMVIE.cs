/*
 * Models a two-byte event that prepares a movie by its id; DecodeData reads the id into Params,
 * MovieID exposes it, and EncodeData writes the opcode and then the id.
 */
namespace soldier.Events
{
	public class EVT_PMVIE : FF7EventObject
    {
		public delegate string DataToStringFunc(EVT_PMVIE pEvent);
		/// <summary>
		/// The id prints in decimal, e.g. id 5 gives PrepareMovie( 5 ).
		/// </summary>
		public static DataToStringFunc DataToStringPrototype = (EVT_PMVIE pEvent) => string.Format("PrepareMovie( {0} )", pEvent.MovieID);

		public EVT_PMVIE() : base()
        {
            this.OpCode = eventOpCodes.EVT_PMVIE;
            this.Size = 2;

			this._properties.Add("Movie");
		}

		public byte MovieID
		{
			get { return (byte)this.Params["Movie"]; }
			set { this.Params["Movie"] = value; }
		}

		internal override void DecodeData()
		{
			this.Params.Clear();
			// The movie id is the byte right after the opcode, taken as is.
			this.Params.Add("Movie", this.Data[1]);
		}

        internal override void EncodeData()
        {
            this.Data = new byte[this.Size]; 
			this.Data[0] = (byte)this.OpCode;
            this.Data[ 1 ] = this.MovieID;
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
