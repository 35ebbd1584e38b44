/*
 * Maps a five-byte window event onto four one-byte parameters stored after the opcode, in this
 * order: the window ID, a display mode read as eventWindowSpecial, then X and Y positions.
 * DecodeData and EncodeData copy the bytes one for one at offsets 1 to 4. The accessors convert
 * between those Params entries and typed values.
 */
namespace soldier.Events
{
	public class EVT_WSPCL : FF7EventObject
	{
		public EVT_WSPCL()
		{
			this.OpCode = eventOpCodes.EVT_WSPCL;
			this.Size = 5;
			this._properties.Add("IdWindow");
			this._properties.Add("Display");
			this._properties.Add("X");
			this._properties.Add("Y");
		}

		#region Accessors
		public byte IdWindow
		{
			get { return (byte)Params["IdWindow"]; }
			set { Params["IdWindow"] = (long)value; }
		}

		public eventWindowSpecial Display
		{
			get { return (eventWindowSpecial)(int)Params["Display"]; }
			set { Params["Display"] = (long)(ushort)(int)value; }
		}

		public byte X
		{
			get { return (byte)Params["X"]; }
			set { Params["X"] = (long)value; }
		}

		public byte Y
		{
			get { return (byte)Params["Y"]; }
			set { Params["Y"] = (long)value; }
		}
		#endregion


		#region Conversion entry / event
		internal override void DecodeData()
		{
			Params.Clear();
			Params.Add("IdWindow", Data[1]);
			Params.Add("Display", Data[2]);
			Params.Add("X", Data[3]);
			Params.Add("Y", Data[4]);
		}

		internal override void EncodeData()
		{
			Data = new byte[Size];
			Data[0] = (byte)OpCode;
			Data[1] = (byte)Params["IdWindow"];
			Data[2] = (byte)Params["Display"];
			Data[3] = (byte)Params["X"];
			Data[4] = (byte)Params["Y"];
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

		/// <summary>
		/// The window ID is argument 3 but appears first in the format. For window 2 at X=10, Y=20
		/// the text reads SetWindowNumericDisplay( W2, X=10, Y=20, followed by the Display name and
		/// a closing parenthesis.
		/// </summary>
		public static DataToStringFunc DataToStringPrototype = pEvent => string.Format("SetWindowNumericDisplay( W{3}, X={0}, Y={1}, {2} )", pEvent.X, pEvent.Y, pEvent.Display, pEvent.IdWindow);

		public delegate string DataToStringFunc(EVT_WSPCL pEvent);
		#endregion
	}
}
