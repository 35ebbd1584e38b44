/*
 * Stores a two-byte visibility switch event: the opcode and one switch byte, exposed as the
 * Visible flag and printed as MakeItVisible( True ) or MakeItVisible( False ).
 */
namespace soldier.Events
{
	public class EVT_VISI : FF7EventObject
	{
		public EVT_VISI()
		{
			this.OpCode = eventOpCodes.EVT_VISI;
			this.Size = 2;
			this._properties.Add("Switch");
		}

		#region Accessors
		public bool Visible
		{
			get { return ((long)Params["Switch"] == (long)1); }
			// The setter stores only 1 or 0, which EncodeData then narrows back to the single
			// switch byte.
			set { Params["Switch"] = value ? (long)1 : (long)0; }
		}
		#endregion


		#region Conversion entry / event
		internal override void DecodeData()
		{
			Params.Clear();
			Params.Add("Switch", Data[1]);
		}

		internal override void EncodeData()
		{
			Data = new byte[Size];
			Data[0] = (byte)OpCode;
			Data[1] = (byte)Params["Switch"];
		}

		internal void checkProperties()
		{
			base.CheckProperties();
		}
		#endregion


		#region Display
		public override string ToString()
		{
			return DataToStringPrototype(this);
		}

		public static DataToStringFunc DataToStringPrototype = pEvent => string.Format("MakeItVisible( {0} )", pEvent.Visible);

		public delegate string DataToStringFunc(EVT_VISI pEvent);
		#endregion
	}
}
