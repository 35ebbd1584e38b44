namespace ICSharpCode.SharpZipLib.GZip
{
	/// <summary>
	/// This class contains constants used for gzip.
	/// </summary>
	public sealed class GZipConstants
	{
		/// <summary>
		/// Magic number found at start of GZIP header
		/// </summary>
		public const int GZIP_MAGIC = 0x1F8B;
		
		/* The flag byte is divided into individual bits as follows:
	
		   bit 0   FTEXT
		   bit 1   FHCRC
		   bit 2   FEXTRA
		   bit 3   FNAME
		   bit 4   FCOMMENT
		   bit 5   reserved
		   bit 6   reserved
		   bit 7   reserved
        */

		/// <summary>
		/// Internal compression format is likely in text format
		/// </summary>
		public const int FTEXT    = 0x01;
		/// <summary>
		/// Internal compression format is protected by a header CRC
		/// </summary>
		public const int FHCRC    = 0x02;
		/// <summary>
		/// Internal compression format has extra header data
		/// </summary>
		public const int FEXTRA   = 0x04;
		/// <summary>
		/// Internal compression format file as a name
		/// </summary>
		public const int FNAME    = 0x08;
		/// <summary>
		/// Internal compression format file as a comment
		/// </summary>
		public const int FCOMMENT = 0x10;
		
		/// <summary>
		///  Private constructor to stop instances. This class cannot be instantiated.
		/// </summary>
		private GZipConstants()
		{			
		}
	}
}
