/*
 * Holds a two-byte event that names a window by its ID byte. DecodeData reads that byte into
 * Params, EncodeData writes it back after the opcode, and ToString prints it as, for example,
 * CloseWindow( W3 ) for window 3.
 */
namespace soldier.Events
{
	public class EVT_WCLSE : FF7EventObject
	{
		public EVT_WCLSE()
		{
			this.OpCode = eventOpCodes.EVT_WCLSE;
			this.Size = 2;
			this._properties.Add("IdWindow");
		}

		#region Accessors
		public byte IdWindow
		{
			get { return (byte)Params["IdWindow"]; }
			set { Params["IdWindow"] = (long)value; }
		}
		#endregion


		#region Conversion entry / event
		internal override void DecodeData()
		{
			Params.Clear();
			Params.Add("IdWindow", Data[1]);
		}

		internal override void EncodeData()
		{
			Data = new byte[Size];
			Data[0] = (byte)OpCode;
			// The stored long is narrowed to one byte, so window IDs range from 0 to 255.
			Data[1] = (byte)Params["IdWindow"];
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

		public static DataToStringFunc DataToStringPrototype = pEvent => string.Format("CloseWindow( W{0} )", pEvent.IdWindow);

		public delegate string DataToStringFunc(EVT_WCLSE pEvent);
		#endregion
	}
}
