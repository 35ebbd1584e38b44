namespace soldier {
	/** Available Loading Process **/
	public enum eLoadValues {
		/// <summary>
		/// EVERYTHING is 0, so a value left at its default loads everything.
		/// </summary>
		EVERYTHING = 0,

		SCRIPT_AND_EVENTS,
		MODELS
	}

	/** Compute Data from different sources **/
	public enum eLoadFromValues {
		/// <summary>
		/// ISO is 0, the default.
		/// </summary>
		ISO = 0,
		FILE
	}
}
