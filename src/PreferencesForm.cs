/*
 * Lets the user exchange a sign-in code for a Flickr token and pick the program's language. The
 * constructor lists two cultures and selects the one whose name matches the saved Language.
 * okButton_Click turns any typed code into a token, then stores the language and saves the
 * settings before closing with OK. A refused code shows the service's message and returns before
 * anything is saved. Cancel closes through its DialogResult without saving.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using FlickrNet;
using UploadrXL.Properties;

namespace UploadrXL
{
	/// <summary>
	/// The preferences: Account signs in to Flickr with the code the service shows once the user
	/// allows the program, Language picks the language of the program. OK saves the settings.
	/// </summary>
	public class PreferencesForm : Form
	{
		public System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage accountTabPage;
		private System.Windows.Forms.TabPage languageTabPage;
		private System.Windows.Forms.Label codeLabel;
		private System.Windows.Forms.TextBox codeTextBox;
		private System.Windows.Forms.Label languageLabel;
		private System.Windows.Forms.ComboBox languageComboBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public PreferencesForm()
		{
			InitializeComponent();
			languageComboBox.Items.AddRange(new object[] { new CultureInfo("en-US"), new CultureInfo("nl-NL") });
			foreach (CultureInfo culture in languageComboBox.Items)
			{
				// Matched by Name, because these are new CultureInfo objects; if none matches,
				// nothing is selected.
				if (Settings.Default.Language != null && culture.Name == Settings.Default.Language.Name) languageComboBox.SelectedItem = culture;
			}
		}

		// OK: a typed code is turned into a token first; a code the service refuses shows its
		// message and the dialog stays open.
		private void okButton_Click(object sender, EventArgs e)
		{
			// Blank or whitespace-only input skips sign-in and keeps the saved token.
			if (codeTextBox.Text.Trim().Length > 0)
			{
				try
				{
					Flickr flickr = new Flickr(Form1.STR_FLICKRKEY, Form1.STR_SHAREDSECRET);
					Settings.Default.FlickrToken = flickr.AuthGetFullToken(codeTextBox.Text.Trim()).Token;
				}
				catch (FlickrException x)
				{
					MessageBox.Show(this, x.Message, "Could not sign in to Flickr", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			// With no selection, the saved language is kept.
			if (languageComboBox.SelectedItem != null) Settings.Default.Language = (CultureInfo)languageComboBox.SelectedItem;
			Settings.Default.Save();
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.accountTabPage = new System.Windows.Forms.TabPage();
			this.languageTabPage = new System.Windows.Forms.TabPage();
			this.codeLabel = new System.Windows.Forms.Label();
			this.codeTextBox = new System.Windows.Forms.TextBox();
			this.languageLabel = new System.Windows.Forms.Label();
			this.languageComboBox = new System.Windows.Forms.ComboBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.accountTabPage);
			this.tabControl1.Controls.Add(this.languageTabPage);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Size = new System.Drawing.Size(376, 150);
			// 
			// accountTabPage
			// 
			this.accountTabPage.Controls.Add(this.codeLabel);
			this.accountTabPage.Controls.Add(this.codeTextBox);
			this.accountTabPage.Text = "Account";
			// 
			// codeLabel
			// 
			this.codeLabel.Location = new System.Drawing.Point(8, 12);
			this.codeLabel.Size = new System.Drawing.Size(350, 44);
			this.codeLabel.Text = "Allow UploadrXL to use your Flickr account on the Flickr site, then type the code that Flickr shows you here:";
			// 
			// codeTextBox
			// 
			this.codeTextBox.Location = new System.Drawing.Point(8, 60);
			this.codeTextBox.Size = new System.Drawing.Size(200, 20);
			// 
			// languageTabPage
			// 
			this.languageTabPage.Controls.Add(this.languageLabel);
			this.languageTabPage.Controls.Add(this.languageComboBox);
			this.languageTabPage.Text = "Language";
			// 
			// languageLabel
			// 
			this.languageLabel.Location = new System.Drawing.Point(8, 12);
			this.languageLabel.Size = new System.Drawing.Size(350, 20);
			this.languageLabel.Text = "Language of UploadrXL:";
			// 
			// languageComboBox
			// 
			this.languageComboBox.DisplayMember = "NativeName";
			this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.languageComboBox.Location = new System.Drawing.Point(8, 36);
			this.languageComboBox.Size = new System.Drawing.Size(200, 21);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(228, 168);
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(309, 168);
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.Text = "Cancel";
			// 
			// PreferencesForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(392, 200);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
		}
	}
}
