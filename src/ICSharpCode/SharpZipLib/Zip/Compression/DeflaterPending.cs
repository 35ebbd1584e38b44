namespace ICSharpCode.SharpZipLib.Zip.Compression
{
	/// <summary>
	/// This class stores the pending output of the Deflater.
	/// </summary>
	public class DeflaterPending : PendingBuffer
	{
		/// <summary>
		/// The pending output buffer is allocated with 65536 bytes.
		/// </summary>
		public DeflaterPending() : base(65536)
		{
			
		}
	}
}
