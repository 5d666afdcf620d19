/*
 * Tests of the main window: it reopens at its saved bounds and saves them on close, changes the
 * interface language from Preferences at once, falls back to English when the saved language
 * cannot be loaded, and shows its name and version in About. Each test sets up a new account
 * through Ui, and the dialog-driven ones queue their answer before clicking the handler.
 */
using System.Drawing;
using System.Windows.Forms;
using TD.SandDock;
using UploadrXL.Properties;
using Xunit;

namespace UploadrXL.Tests
{
	// The window, its languages, Preferences and About.
	public class WindowTests
	{
		[Fact]
		public void StartRestoresTheLastWindowAndCloseSavesIt()
		{
			Ui.NewAccount();
			Settings.Default.WindowSize = new Size(900, 650);
			Settings.Default.WindowLocation = new Point(30, 40);
			// A saved minimized state is not restored; the window opens Normal at the saved
			// bounds.
			Settings.Default.WindowState = FormWindowState.Minimized;
			Form1 form = Ui.Open();
			Assert.Equal(new Rectangle(30, 40, 900, 650), form.Bounds);
			Assert.Equal(FormWindowState.Normal, form.WindowState);
			Assert.Equal("Add photo...", Ui.Get<ToolStripButton>(form, "addImageToolStripButton").Text);
			Assert.Equal("My Groups", Ui.Get<DockControl>(form, "groupsDockControl").Text);
			// The preview starts with a 64x48 image.
			Assert.Equal(new Size(64, 48), Ui.Get<PictureBox>(form, "photoPictureBox").Image.Size);

			form.Bounds = new Rectangle(50, 60, 800, 600);
			form.Close();
			// Reload reads the stored settings back, so the asserts check what Close saved, not
			// the values held in memory.
			Settings.Default.Reload();
			Assert.Equal(new Size(800, 600), Settings.Default.WindowSize);
			Assert.Equal(new Point(50, 60), Settings.Default.WindowLocation);
		}

		[Fact]
		public void PreferencesSaveANewLanguageAndApplyItAtOnce()
		{
			using (Form1 form = Ui.SignedIn())
			{
				Ui.Answer(dialog =>
				{
					// Index 1 is the language whose saved name the test then expects to be nl-NL.
					Ui.Get<ComboBox>(dialog, "languageComboBox").SelectedIndex = 1;
					Ui.Get<Button>(dialog, "okButton").PerformClick();
				});
				Ui.Click(form, "preferencesToolStripButton_Click");
				Settings.Default.Reload();
				Assert.Equal("nl-NL", Settings.Default.Language.Name);
				// The toolbar, dock and menu texts change without reopening the window.
				Assert.Equal("Foto toevoegen...", Ui.Get<ToolStripButton>(form, "addImageToolStripButton").Text);
				Assert.Equal("Mijn groepen", Ui.Get<DockControl>(form, "groupsDockControl").Text);
				Assert.Equal("Lijst vernieuwen", Ui.Get<ToolStripMenuItem>(form, "refreshToolStripMenuItem").Text);
			}
		}

		[Fact]
		public void ALanguageThatCannotBeLoadedGivesItsMessageAndEnglishIsSaved()
		{
			using (Form1 form = Ui.SignedIn())
			{
				// A null language cannot be loaded, so calling LoadUILanguage directly shows the
				// message, saves en-US and applies English.
				Settings.Default.Language = null;
				Ui.Answer(Ui.Press(DialogResult.OK));
				Ui.Call(form, "LoadUILanguage");
				Assert.Equal(new[] { "Could not load the preferred language, loaded the default (English)" }, Ui.Messages);
				Settings.Default.Reload();
				Assert.Equal("en-US", Settings.Default.Language.Name);
				Assert.Equal("My Sets", Ui.Get<DockControl>(form, "setsDockControl").Text);
			}
		}

		[Fact]
		public void AboutShowsTheNameAndVersion()
		{
			using (Form1 form = Ui.SignedIn())
			{
				string shown = null;
				Ui.Answer(dialog =>
				{
					shown = Ui.Get<Label>(dialog, "nameLabel").Text;
					Ui.Get<Button>(dialog, "okButton").PerformClick();
				});
				Ui.Click(form, "aboutToolStripButton_Click");
				// Only the start is checked, so more text after the version still passes.
				Assert.StartsWith("UploadrXL 1.0.0", shown);
			}
		}
	}
}
