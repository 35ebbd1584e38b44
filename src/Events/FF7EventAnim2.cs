/*
 * Provides the shared five-byte layout for animation-play events: an opcode followed by animation
 * number, first frame, last frame and speed, one byte each. DecodeData copies those bytes into
 * Params, the typed properties wrap Params, and EncodeData writes them back in the same order
 * using the subclass's OpCode and Size.
 */
namespace soldier.Events
{
	public class FF7EventAnim2 : FF7EventObject
	{
		public FF7EventAnim2() :base()
		{
			this._properties.Add("Animation");
			this._properties.Add("First");
			this._properties.Add("Last");
			this._properties.Add("Speed");
		}

		public byte Animation
		{
			get {return (byte)this.Params["Animation"];}
			set {this.Params["Animation"] = value;}
		}

		public byte FirstFrame
		{
			get {return (byte)this.Params["First"];}
			set {this.Params["First"] = value;}
		}

        public byte LastFrame
        {
            get { return (byte)this.Params["Last"]; }
            set { this.Params["Last"] = value; }
        }

		public byte Speed
		{
			get {return (byte)this.Params["Speed"];}
			set {this.Params["Speed"] = value;}
		}

		protected string dataToString( string pPattern )
		{
			// Placeholders map as {0} first frame, {1} last frame, {2} animation and {3} speed, so
			// subclass patterns name the frames before the animation.
			return string.Format(pPattern, this.FirstFrame, this.LastFrame, this.Animation, this.Speed);
		}

		internal override void DecodeData()
		{
			this.Params.Clear();
			this.Params.Add( "Animation", this.Data[ 1 ] );
			this.Params.Add( "First", this.Data[ 2 ] );
			this.Params.Add( "Last", this.Data[ 3 ] );
			this.Params.Add( "Speed", this.Data[4]);
		}

		internal override void EncodeData()
        {
            // Size must be at least five, as the subclasses set it, because bytes 0 through 4 are
            // written.
            this.Data = new byte[this.Size]; 
            this.Data[ 0 ] = (byte)this.OpCode;
            this.Data[ 1 ] = (byte)this.Params["Animation"];
            this.Data[ 2 ] = (byte)this.Params[ "First" ];
            this.Data[ 3 ] = (byte)this.Params[ "Last" ];
            this.Data[4] = (byte)this.Params["Speed"];
		}

        internal void checkProperties()
        {
            base.CheckProperties();
        }
	}
}
