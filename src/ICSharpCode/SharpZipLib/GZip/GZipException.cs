using System;
using System.Runtime.Serialization;

namespace ICSharpCode.SharpZipLib.GZip
{
	/// <summary>
	/// GzipException represents a Gzip specific exception
	/// </summary>
    [Serializable]
	public class GZipException : SharpZipBaseException
	{
		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GZipException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
        protected GZipException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

		/// <summary>
		/// Initialize a new instance of <see cref="GZipException">GZipException</see>
		/// </summary>
		public GZipException() 
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="GZipException">ZipException</see> with a specified error message.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		public GZipException(string message) : base(message) 
		{		
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GZipException">GZipException</see> class with a specified error
		/// message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for this exception.</param>
		/// <param name="innerException">A reference to the inner exception that is the cause of this exception.</param>
		public GZipException(string message, Exception innerException) : base (message, innerException)
		{
		}
		#endregion
	}
}
