using System.Collections.Generic;

namespace UploadrXL.Entities
{
	/// <summary>
	/// The sets a photo was ticked for.
	/// </summary>
	public class PhotoSets : List<PhotoSet>
	{
	}

	public class PhotoSet
	{
		public string PhotoSetId { get; set; }
		public string PhotoSetName { get; set; }
	}
}
