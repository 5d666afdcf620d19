/*
 * Drives Form1 against a fresh account folder from Ui.NewAccount, then checks the message boxes
 * shown, the window title, the set and group lists, and the photo.txt lines each upload writes
 * under photos/<id>/. Photo ids count up from 1 in upload order, because UploadPicture numbers a
 * photo by the folders already there. Several tests first clear or change the saved token, to
 * start signed out or with a token the service refuses.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UploadrXL.Properties;
using UploadrXL.Resources;
using Xunit;

namespace UploadrXL.Tests
{
	// Signing in, the sets and groups, and the upload, against the stand-in's account folder.
	public class AccountTests
	{
		[Fact]
		public void FirstStartSignsInThroughTheAccountPage()
		{
			Ui.NewAccount();
			Settings.Default.FlickrToken = string.Empty;
			bool[] enabledPages = null;
			Ui.Answer(Ui.Press(DialogResult.OK), dialog =>
			{
				enabledPages = Ui.Get<TabControl>(dialog, "tabControl1").TabPages.Cast<TabPage>().Select(page => page.Enabled).ToArray();
				// That code differs from the account's, so AuthGetFullToken refuses it and the
				// preferences dialog shows "Invalid code: 000-000-000" and stays open for the
				// right code.
				Ui.SignIn("000-000-000")(dialog);
			}, Ui.Press(DialogResult.OK), Ui.SignIn("123-456-789"));
			using (Form1 form = Ui.Open())
			{
				Assert.Equal(new[] { Strings.MessageBox_NoAccountInfo_Text, "Invalid code: 000-000-000" }, Ui.Messages);
				// While signing in, only the Account page can be used.
				Assert.Equal(new[] { true, false }, enabledPages);
				Assert.Equal("UploadrXL - Example User", form.Text);
				Assert.Equal(new object[] { "Family", "Holidays" }, Ui.Get<CheckedListBox>(form, "setsCheckedListBox").Items.Cast<object>());
				Assert.Equal(new object[] { "Black and White", "Landscapes" }, Ui.Get<CheckedListBox>(form, "groupsCheckedListBox").Items.Cast<object>());
				// Reload drops the in-memory values and reads the saved ones, so this proves the
				// token was saved and not just set.
				Settings.Default.Reload();
				Assert.Equal(Ui.Token, Settings.Default.FlickrToken);
			}
		}

		[Fact]
		public void CancelLeavesTheProgramSignedOut()
		{
			Ui.NewAccount();
			Settings.Default.FlickrToken = string.Empty;
			Ui.Answer(Ui.Press(DialogResult.Cancel));
			using (Form1 form = Ui.Open())
			{
				Assert.Equal("UploadrXL", form.Text);
				Assert.False(Ui.Get<bool>(form, "_authenticated"));
				Assert.Empty(Ui.Get<CheckedListBox>(form, "setsCheckedListBox").Items);
				Ui.Answer(Ui.Press(DialogResult.OK));
				// The test expects exactly one message from this refresh while signed out, and the
				// cache setting left unchanged.
				Ui.Click(form, "refreshToolStripMenuItem_Click");
				Assert.Single(Ui.Messages);
				Assert.False(FlickrNet.Flickr.CacheDisabled);
			}
		}

		[Fact]
		public void AServiceThatCannotBeReachedGivesItsMessage()
		{
			Ui.NewAccount();
			// A folder that doesn't exist makes every account call throw FlickrException 9999; the
			// program is expected to show its own text for it.
			Environment.SetEnvironmentVariable("FLICKR_ACCOUNT_DIR", Path.Combine(Path.GetTempPath(), "no-such-account"));
			Ui.Answer(Ui.Press(DialogResult.OK));
			using (Form1 form = Ui.Open())
			{
				Assert.Equal(new[] { Strings.MessageBox_FlickrUnreachable_Text }, Ui.Messages);
				Assert.False(Ui.Get<bool>(form, "_authenticated"));
			}
		}

		[Fact]
		public void RefreshListsSetsAndGroupsAddedSinceTheStart()
		{
			string account = Ui.NewAccount();
			using (Form1 form = Ui.Open())
			{
				// The account lists are read again on every call, so lines added after the start
				// appear once the lists are refreshed.
				File.AppendAllText(Path.Combine(account, "sets.txt"), "72157600000000003=Birthdays\n");
				File.AppendAllText(Path.Combine(account, "groups.txt"), "34427469123@N01=Portraits\n");
				Ui.Click(form, "refreshToolStripMenuItem_Click");
				Assert.Contains("Birthdays", Ui.Get<CheckedListBox>(form, "setsCheckedListBox").Items.Cast<object>());
				Assert.Contains("Portraits", Ui.Get<CheckedListBox>(form, "groupsCheckedListBox").Items.Cast<object>());
			}
		}

		[Fact]
		public void UploadSendsEachSelectedPhotoWithItsTickedSetsAndGroupsAndItsTags()
		{
			string account = Ui.NewAccount();
			string[] files = Ui.Files("a.jpg", "b.png");
			using (Form1 form = Ui.Open())
			{
				Ui.Answer(Ui.PickFiles(files));
				Ui.Click(form, "addImageToolStripButton_Click");
				// Tags are keyed by the file's full path; b.png gets none.
				Ui.Get<UploadrXL.Entities.Tags>(form, "tagsHashTable")[files[0]] = new[] { "beach", "sunset" };
				Ui.Select(form, 0);
				Ui.Tick(form, "setsCheckedListBox", "Holidays");
				Ui.Tick(form, "groupsCheckedListBox", "Landscapes");
				Ui.Select(form, 1);
				Ui.Tick(form, "setsCheckedListBox", "Family");
				Ui.Select(form, 0, 1);
				Ui.Answer();
				Ui.Click(form, "uploadToolStripButton_Click");
				Assert.Empty(Ui.Messages);
			}
			// The lines follow the order of the calls: the file, then sets, groups and tags; b.png
			// has no tags but still gets an empty tags line.
			Assert.Equal(new[] { "file=a.jpg", "set=72157600000000001", "group=34427469121@N01", "tags=beach,sunset" }, Uploaded(account, 1));
			Assert.Equal(new[] { "file=b.png", "set=72157600000000002", "tags=" }, Uploaded(account, 2));
			Assert.Equal(File.ReadAllBytes(files[0]), File.ReadAllBytes(Path.Combine(account, "photos", "1", "a.jpg")));
		}

		[Fact]
		public void WhatTheServiceRefusesGivesAMessageAndTheRestStillRun()
		{
			string account = Ui.NewAccount();
			using (Form1 form = Ui.Open())
			{
				Ui.Answer(Ui.PickFiles(Ui.Files("a.jpg")));
				Ui.Click(form, "addImageToolStripButton_Click");
				Ui.Select(form, 0);
				Ui.Tick(form, "setsCheckedListBox", "Holidays");
				Ui.Tick(form, "groupsCheckedListBox", "Landscapes");
				// Emptying sets.txt makes PhotosetsAddPhoto refuse the set, while the group and
				// the tags still go through, as the last assert shows.
				File.WriteAllText(Path.Combine(account, "sets.txt"), string.Empty);
				Ui.Answer(Ui.Press(DialogResult.OK));
				Ui.Click(form, "uploadToolStripButton_Click");
				Assert.Equal(new[] { "Could not add the image to the set 'Holidays'\r\nThe reason it failed was: Photoset not found: 72157600000000001" }, Ui.Messages);
				// Now the upload itself fails, so no further photo.txt is written.
				Environment.SetEnvironmentVariable("FLICKR_ACCOUNT_DIR", Path.Combine(Path.GetTempPath(), "no-such-account"));
				Ui.Answer(Ui.Press(DialogResult.OK));
				Ui.Click(form, "uploadToolStripButton_Click");
				Assert.Equal(new[] { "Could not upload the image 'a.jpg'\r\nThe reason it failed was: Flickr could not be reached" }, Ui.Messages);
			}
			Assert.Equal(new[] { "file=a.jpg", "group=34427469121@N01", "tags=" }, Uploaded(account, 1));
		}

		[Fact]
		public void UploadWhileSignedOutSignsInFirst()
		{
			string account = Ui.NewAccount();
			Settings.Default.FlickrToken = string.Empty;
			Ui.Answer(Ui.Press(DialogResult.Cancel));
			using (Form1 form = Ui.Open())
			{
				Ui.Answer(Ui.PickFiles(Ui.Files("a.jpg")));
				Ui.Click(form, "addImageToolStripButton_Click");
				Ui.Select(form, 0);
				// Signing in from the upload lets it go on: the title shows the user and the photo
				// is sent.
				Ui.Answer(Ui.Press(DialogResult.OK), Ui.SignIn("123-456-789"));
				Ui.Click(form, "uploadToolStripButton_Click");
				Assert.Equal("UploadrXL - Example User", form.Text);
			}
			Assert.Equal(new[] { "file=a.jpg", "tags=" }, Uploaded(account, 1));
		}

		[Fact]
		public void UploadWithATokenTheServiceRefusesEndsInAMessage()
		{
			string account = Ui.NewAccount();
			// Any token other than the account's makes AuthCheckToken throw; the program is
			// expected to show its own message instead.
			Settings.Default.FlickrToken = "revoked";
			using (Form1 form = Ui.Open())
			{
				Ui.Answer(Ui.PickFiles(Ui.Files("a.jpg")));
				Ui.Click(form, "addImageToolStripButton_Click");
				Ui.Select(form, 0);
				Ui.Answer(Ui.Press(DialogResult.OK));
				Ui.Click(form, "uploadToolStripButton_Click");
				Assert.Equal(new[] { "Hmm... still not authenticated." }, Ui.Messages);
			}
			// UploadPicture checks the token before it creates the photos folder, so the missing
			// folder means nothing was sent.
			Assert.False(Directory.Exists(Path.Combine(account, "photos")));
		}

		private static string[] Uploaded(string account, int photoId)
		{
			return File.ReadAllLines(Path.Combine(account, "photos", photoId.ToString(), "photo.txt"));
		}
	}
}
