/*
 * Shows a fixed-size dialog whose label gives the assembly's own name and version, read at run
 * time, then a short description; OK or the Enter key closes it with DialogResult.OK.
 */
using System.Reflection;
using System.Windows.Forms;

namespace UploadrXL
{
	/// <summary>
	/// The program's name and version.
	/// </summary>
	public class AboutForm : Form
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Button okButton;

		public AboutForm()
		{
			InitializeComponent();
			AssemblyName assembly	= typeof(AboutForm).Assembly.GetName();
			nameLabel.Text			= assembly.Name + " " + assembly.Version + "\r\n\r\nUploads your photos to Flickr.";
		}

		private void InitializeComponent()
		{
			this.nameLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(12, 12);
			this.nameLabel.Size = new System.Drawing.Size(276, 60);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(213, 80);
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(300, 112);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About UploadrXL";
		}
	}
}
