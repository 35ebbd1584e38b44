namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// WindowsPathUtil provides simple utilities for handling windows paths.
	/// </summary>
	public abstract class WindowsPathUtils
	{
		internal WindowsPathUtils()
		{
		}

		/// <summary>
		/// Remove any path root present in the path
		/// </summary>
		/// <param name="path">A <see cref="string"/> containing path information.</param>
		/// <returns>The path with the root removed if it was present.</returns>
		public static string DropPathRoot(string path)
		{
			string result = path;

			if (path != null && path.Length > 0)
			{
				// A single leading slash is left as is, since only the UNC form is stripped.
				if ((path[0] == '\\') || (path[0] =='/'))
				{
					// UNC name ?
					if ((path.Length > 1) && ((path[1] == '\\') || (path[1] == '/')))
					{
						int index = 2;
						int elements = 2;
						// Skips the server and share parts. elements counts separators, so the
						// loop stops at the second one; for example "\\srv\share\a" gives "a".
						while ((index < path.Length) && ((path[index] != '\\') && (path[index] != '/') || (--elements > 0)))
						{
							index++;
						}
		
						// Steps past the separator. A bare "\\srv\share" leaves nothing after it
						// and gives an empty string.
						index++;
						if (index < path.Length)
						{
							result = path.Substring(index);
						}
						else {
							result = "";
						}
					}
				}
				else if ((path.Length > 1) && (path[1] == ':'))
				{
					int index = 2;
					
					// A drive letter with no separator, as in "C:a", loses only "C:".
					if (path.Length > 2){
						if ( (path[2] == '\\') || (path[2] == '/') ) {
							index = 3;
						}
					}
					result = result.Remove(0, index);
				}
			}
			
			return result;        
		}
	}
}
