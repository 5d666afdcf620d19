using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;

namespace UploadrXL.EXIF
{
	/// <summary>
	/// The EXIF tags of an image file, enumerated as Pairs of the tag's name (First) and its value
	/// as text (Second). The reading is handed on to MetadataExtractor.
	/// </summary>
	public class EXIFextractor : IEnumerable
	{
		private List<Pair> tags = new List<Pair>();

		// A value of several parts that has no readable description is joined with separator; a
		// tag without a value shows emptyValue.
		public EXIFextractor(string fileName, string separator, string emptyValue)
		{
			foreach (Directory directory in ImageMetadataReader.ReadMetadata(fileName).OfType<ExifDirectoryBase>())
			{
				foreach (Tag tag in directory.Tags)
				{
					string value = tag.Description;
					Array parts = directory.GetObject(tag.Type) as Array;
					if (value == null && parts != null) value = string.Join(separator, parts.Cast<object>());
					tags.Add(new Pair(tag.Name, value ?? emptyValue));
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return tags.GetEnumerator();
		}
	}
}
