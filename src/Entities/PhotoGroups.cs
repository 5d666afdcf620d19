using System.Collections.Generic;

namespace UploadrXL.Entities
{
	/// <summary>
	/// The groups a photo was ticked for.
	/// </summary>
	public class PhotoGroups : List<PhotoGroup>
	{
	}

	public class PhotoGroup
	{
		public string PhotoGroupId { get; set; }
		public string PhotoGroupName { get; set; }
	}
}
