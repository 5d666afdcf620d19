// Stand-in for the IPTCData reader (see README.md): the IPTC records of an image file, read
// through the MetadataExtractor package.

using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.Iptc;

namespace IPTCData
{
	// Dataset numbers of the IPTC application record (record 2).
	public enum APPRecordType
	{
		Keywords = 25
	}

	public class IPTCRecord
	{
		public string StringValue { get; set; }
	}

	public class IPTCMetaData
	{
		private IptcDirectory[] directories;

		public static IPTCMetaData FromFile(string path)
		{
			return new IPTCMetaData { directories = ImageMetadataReader.ReadMetadata(path).OfType<IptcDirectory>().ToArray() };
		}

		// The records of that dataset, or null where the file has none.
		public IPTCRecord[] GetRecords(int record, APPRecordType type)
		{
			int tag = (record << 8) | (int)type;
			IPTCRecord[] records = directories.Where(d => d.ContainsTag(tag))
				.SelectMany(d => d.GetStringArray(tag))
				.Select(value => new IPTCRecord { StringValue = value }).ToArray();
			return records.Length > 0 ? records : null;
		}
	}
}
