/*
 * Gives typed access to the per-user settings: each property reads and writes the base indexer
 * under a key equal to its own name, and Save stores the values for the next run.
 */
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace UploadrXL.Properties
{
	/// <summary>
	/// The user's settings, kept between runs; the defaults open the window as the designer lays
	/// it out, in English and signed out.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// One synchronized instance, shared by every caller through Default.
		/// </summary>
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// The default string is turned into a Size 1170 wide by 768 high.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("1170, 768")]
		public Size WindowSize
		{
			// The key has to equal the property's name for the lookup to find it.
			get { return (Size)this["WindowSize"]; }
			set { this["WindowSize"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0, 0")]
		public Point WindowLocation
		{
			get { return (Point)this["WindowLocation"]; }
			set { this["WindowLocation"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("Normal")]
		public FormWindowState WindowState
		{
			get { return (FormWindowState)this["WindowState"]; }
			set { this["WindowState"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("en-US")]
		public CultureInfo Language
		{
			get { return (CultureInfo)this["Language"]; }
			set { this["Language"] = value; }
		}

		/// <summary>
		/// An empty token means signed out; the tests set it to string.Empty to start that way.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string FlickrToken
		{
			get { return (string)this["FlickrToken"]; }
			set { this["FlickrToken"] = value; }
		}
	}
}
