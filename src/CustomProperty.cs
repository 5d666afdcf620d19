namespace UploadrXL
{
	/// <summary>
	/// One row of PhotoProperties: its name and value, whether the user may change it and whether
	/// it is shown at all.
	/// </summary>
	public class CustomProperty
	{
		public CustomProperty(string name, object value, bool readOnly, bool visible)
		{
			Name		= name;
			Value		= value;
			ReadOnly	= readOnly;
			Visible		= visible;
		}

		public string Name { get; private set; }
		public object Value { get; set; }
		public bool ReadOnly { get; private set; }
		public bool Visible { get; private set; }
	}
}
