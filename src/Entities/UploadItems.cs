using System.Collections.Generic;
using System.Windows.Forms;

namespace UploadrXL.Entities
{
	/// <summary>
	/// The photos in the list, in the order of the list view's rows and of the thumbnails in
	/// ThumbsImageList.
	/// </summary>
	public class UploadItems : List<UploadItem>
	{
		public ImageList ThumbsImageList { get; set; }
	}

	public class UploadItem
	{
		public string Name { get; set; }
		public string FullName { get; set; }
		public PhotoSets PhotoSets { get; set; }
		public PhotoGroups PhotoGroups { get; set; }
	}
}
