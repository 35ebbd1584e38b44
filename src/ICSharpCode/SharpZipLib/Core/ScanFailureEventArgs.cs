using System;

namespace ICSharpCode.SharpZipLib.Core 
{
	/// <summary>
	/// Event arguments for scanning failures.
	/// </summary>
	public class ScanFailureEventArgs : EventArgs
	{
		string name_;
		Exception exception_;
		bool continueRunning_;

		/// <summary>
		/// Initialise a new instance of <see cref="ScanFailureEventArgs"/>
		/// </summary>
		/// <param name="name">The file or directory name.</param>
		/// <param name="e">The exception.</param>
		public ScanFailureEventArgs(string name, Exception e)
		{
			name_ = name;
			exception_ = e;
			// Scanning continues by default; a failure handler must set ContinueRunning to false
			// to stop it.
			continueRunning_ = true;
		}

		/// <summary>
		/// The file or directory name for this event.
		/// </summary>
		public string Name
		{
			get { return name_; }
		}
		
		/// <summary>
		/// The exception causing this event.
		/// </summary>
		public Exception Exception
		{
			get { return exception_; }
		}

		/// <summary>
		/// Get or set a value indicating if scanning should continue.
		/// </summary>
		public bool ContinueRunning
		{
			get { return continueRunning_; }
			set { continueRunning_ = value; }
		}
	}
}
