using System;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// ZipException represents exceptions specific to Zip classes and code.
	/// </summary>
	[Serializable]
	public class ZipException : SharpZipBaseException
	{
		/// <summary>
		/// Initialise a new instance of <see cref="ZipException"></see>.
		/// </summary>
		public ZipException()
		{
			
		}

		/// <summary>
		/// Initialise a new instance of <see cref="ZipException"></see> with its message string.
		/// </summary>
		/// <param name="message">A <see cref="string"/> that describes the error.</param>
		public ZipException(string message) : base(message)
		{
		}
		
		/// <summary>
		/// Initialise a new instance of <see cref="ZipException"></see>.
		/// </summary>
		/// <param name="message">A <see cref="string"/> that describes the error.</param>
		/// <param name="exception">The <see cref="Exception"/> that caused this exception.</param>
		public ZipException(string message, System.Exception exception)
			: base(message, exception) 
		{
		}
		
		#region Serialization
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ZipException"/> class with serialized data.
		/// </summary>
		/// <param name="info">
		/// The <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> that holds the serialized object data about the exception being thrown.
		/// </param>
		/// <param name="context">
		/// The <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> that contains contextual information about the source or destination.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// The <paramref name="info"/> parameter is null.
		/// </exception>
	    /// <exception cref="System.Runtime.Serialization.SerializationException">
		/// The class name is null or <see cref="Exception.HResult"/> is zero (0).
		/// </exception>
		protected ZipException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			// No new fields to de-serialise              
		}
	
		#endregion
	}
}
