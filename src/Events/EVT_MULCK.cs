/*
 * Stores a two-byte on/off event: the opcode and a switch byte, exposed as MusicLock and printed
 * as MusicLocked( True ) or MusicLocked( False ).
 */
namespace soldier.Events
{
	public class EVT_MULCK : FF7EventObject
	{
		public EVT_MULCK()
		{
			this.OpCode = eventOpCodes.EVT_MULCK;
			this.Size = 2;
			this._properties.Add("Switch");
		}

		#region Accessors
		public bool MusicLock
		{
			// Only a switch value of exactly 1 reads as true; any other byte, such as 2, reads as
			// false.
			get { return ((long)Params["Switch"] == (long)1); }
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

		public static DataToStringFunc DataToStringPrototype = pEvent => string.Format("MusicLocked( {0} )", pEvent.MusicLock);

		public delegate string DataToStringFunc(EVT_MULCK pEvent);
		#endregion
	}
}
