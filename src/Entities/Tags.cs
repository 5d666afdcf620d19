using System.Collections;

namespace UploadrXL.Entities
{
	/// <summary>
	/// The tags of each photo, keyed by the file's full path, each a string array of keywords.
	/// </summary>
	public class Tags : Hashtable
	{
	}
}
