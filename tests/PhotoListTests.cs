/*
 * Tests of Form1's photo list, driven through the Ui helpers. Each test opens a signed-in form on
 * a fresh account, queues answers for the modal dialogs a handler is about to open, calls the
 * private handler by reflection, and then checks the list view, the upload items, the tags table
 * and the property grid. Answer must come before the click, because the handler blocks on its
 * dialog until the timer answers it. Rows is the shared check that the list, the upload items and
 * the thumbnail image list stay in one order.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UploadrXL.Entities;
using UploadrXL.Resources;
using Xunit;

namespace UploadrXL.Tests
{
	// The photo list, its previews, properties and ticks.
	public class PhotoListTests
	{
		[Fact]
		public void AddPhotoFillsTheListTheThumbnailsAndTheUploadItemsInOneOrder()
		{
			// a.jpg and c.jpg are copies of the test photo and b.png is an 8x6 PNG, all in one new
			// folder.
			string[] files = Ui.Files("a.jpg", "b.png", "c.jpg");
			using (Form1 form = Ui.SignedIn())
			{
				// Captured inside the answer because the dialog can only be reached while it is
				// open; the asserts run after the click returns.
				OpenFileDialog shown = null;
				Ui.Answer(dialog =>
				{
					shown = Ui.Get<OpenFileDialog>(dialog, "owner");
					Ui.PickFiles(files[0], files[1])(dialog);
				});
				Ui.Click(form, "addImageToolStripButton_Click");
				Assert.Equal(6, shown.FilterIndex);
				// A filter string alternates description and pattern, so pattern n sits at split
				// index 2n-1; index 11 is the sixth pattern, the one the 1-based FilterIndex 6
				// selects.
				Assert.Equal("*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.bmp;*.gif", shown.Filter.Split('|')[11]);
				Assert.True(shown.Multiselect);
				Assert.Equal(new[] { files[0], files[1] }, Rows(form));

				// With photos already listed the form asks whether to start a new list; No keeps
				// the list and appends c.jpg, giving a, b, c.
				Ui.Answer(Ui.PickFiles(files[2]), Ui.Press(DialogResult.No));
				Ui.Click(form, "addImageToolStripButton_Click");
				Assert.Equal(new[] { Strings.MessageBox_StartNewList_Text }, Ui.Messages);
				Assert.Equal(files, Rows(form));

				// Cancel adds nothing, so b.png is not listed twice.
				Ui.Answer(Ui.PickFiles(files[1]), Ui.Press(DialogResult.Cancel));
				Ui.Click(form, "addImageToolStripButton_Click");
				Assert.Equal(files, Rows(form));

				// A row is selected first so the test can see that starting a new list also clears
				// the property grid.
				Ui.Select(form, 0);
				Ui.Answer(Ui.PickFiles(files[1]), Ui.Press(DialogResult.Yes));
				Ui.Click(form, "addImageToolStripButton_Click");
				Assert.Equal(new[] { files[1] }, Rows(form));
				Assert.Null(Ui.Get<PropertyGrid>(form, "photoPropertyGrid").SelectedObject);
			}
		}

		[Fact]
		public void AddFolderAddsEachImageWithItsKeywordsAsTags()
		{
			// notes.txt must be skipped, while other.PNG is still taken although its extension is
			// upper case.
			string[] files = Ui.Files("photo.jpg", "other.PNG", "notes.txt");
			using (Form1 form = Ui.SignedIn())
			{
				Ui.Answer(dialog =>
				{
					FolderBrowserDialog folderDialog = Ui.Get<FolderBrowserDialog>(dialog, "owner");
					folderDialog.SelectedPath = Path.GetDirectoryName(files[0]);
					Ui.Get<Button>(folderDialog, "okButton").PerformClick();
				});
				Ui.Click(form, "addFolderToolStripButton_Click");
				// Sorted so the check does not depend on the order in which the folder is read.
				Assert.Equal(new[] { files[1], files[0] }, Rows(form).OrderBy(f => f));
				Assert.Equal(new[] { "beach", "sunset" }, Tags(form)[files[0]]);
				// The PNG has an entry holding an empty array rather than no entry; a missing key
				// would make the cast null and Assert.Empty throw.
				Assert.Empty((string[])Tags(form)[files[1]]);
			}
		}

		[Fact]
		public void DroppedFilesAreAddedWithAnEmptyTagEntry()
		{
			string[] files = Ui.Files("a.jpg", "b.png");
			using (Form1 form = Ui.SignedIn())
			{
				ListView list = Ui.Get<ListView>(form, "thumbsListView");
				// Arguments are data, key state, x, y, allowed effects and effect; the effect
				// starts as None, so DragEnter must set it to Copy for file-drop data.
				DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { files[0] }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
				Ui.Call(form, "thumbsListView_DragEnter", list, drop);
				Assert.Equal(DragDropEffects.Copy, drop.Effect);
				Ui.Call(form, "thumbsListView_DragDrop", list, drop);
				Assert.Equal(new[] { files[0] }, Rows(form));
				Assert.Empty((string[])Tags(form)[files[0]]);

				// The second drop finds a photo listed and asks about a new list; No appends.
				Ui.Answer(Ui.Press(DialogResult.No));
				Ui.Call(form, "thumbsListView_DragDrop", list, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { files[1] }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
				Assert.Equal(files, Rows(form));
			}
		}

		[Fact]
		public void OnePhotoSelectedShowsItsPreviewPropertiesAndTicksSeveralShowNone()
		{
			using (Form1 form = Ui.SignedIn())
			{
				Ui.Answer(Ui.PickFiles(Ui.Files("a.jpg", "b.png")));
				Ui.Click(form, "addImageToolStripButton_Click");
				Tags(form)[Rows(form)[0]] = new[] { "beach" };
				PictureBox preview = Ui.Get<PictureBox>(form, "photoPictureBox");
				CheckedListBox sets = Ui.Get<CheckedListBox>(form, "setsCheckedListBox");

				Ui.Select(form, 0);
				// The preview fills the box's width at 4:3, so a width of 320 gives an image of
				// 320x240.
				Assert.Equal(new System.Drawing.Size(preview.Width, preview.Width * 12 / 16), preview.Image.Size);
				GridItem[] categories = Root(form).GridItems.Cast<GridItem>().ToArray();
				// Flickr holds the tags set above, and Photo holds values read from the file, such
				// as the camera make.
				Assert.Equal(new[] { "Flickr", "Photo" }, categories.Select(c => c.Label));
				Assert.Equal(new[] { "beach" }, categories[0].GridItems["Tags"].Value);
				Assert.Equal("TestCam", categories[1].GridItems["Make"].Value);
				Ui.Tick(form, "setsCheckedListBox", "Family");
				Ui.Tick(form, "setsCheckedListBox", "Holidays");
				Ui.Tick(form, "groupsCheckedListBox", "Landscapes");
				Ui.Tick(form, "setsCheckedListBox", "Family", false);
				Ui.Tick(form, "groupsCheckedListBox", "Landscapes", false);
				// After the ticks and unticks only Holidays is left, so the one set id left is
				// Holidays' and the groups list is empty.
				Assert.Equal("72157600000000001", Ui.Get<UploadItems>(form, "uploadItems")[0].PhotoSets.Single().PhotoSetId);
				Assert.Empty(Ui.Get<UploadItems>(form, "uploadItems")[0].PhotoGroups);

				// Ticks belong to the selected photo: row 1 shows none and row 0 shows Holidays
				// again.
				Ui.Select(form, 1);
				Assert.Empty(sets.CheckedItems);
				Ui.Select(form, 0);
				Assert.Equal(new object[] { "Holidays" }, sets.CheckedItems.Cast<object>());
				// With two rows selected there are no ticks, the preview falls back to the 64x48
				// image and the grid is emptied.
				Ui.Select(form, 0, 1);
				Assert.Empty(sets.CheckedItems);
				Assert.Equal(new System.Drawing.Size(64, 48), preview.Image.Size);
				Assert.Null(Ui.Get<PropertyGrid>(form, "photoPropertyGrid").SelectedObject);

				// A click beside the rows: the list drops one photo, and a box selection that the
				// handler's pending mouse events make drops the other.
				form.BeginInvoke((Action)(() => Ui.Select(form)));
				Ui.Get<ListView>(form, "thumbsListView").Items[0].Selected = false;
				Assert.Equal(new System.Drawing.Size(64, 48), preview.Image.Size);
			}
		}

		[Fact]
		public void TickingWithNoPhotoSelectedIsUndone()
		{
			using (Form1 form = Ui.SignedIn())
			{
				Ui.Answer(Ui.PickFiles(Ui.Files("a.jpg")));
				Ui.Click(form, "addImageToolStripButton_Click");
				Ui.Answer(Ui.Press(DialogResult.OK));
				// The photo is listed but not selected, so the tick brings up a message, answered
				// OK, and is taken back.
				Ui.Tick(form, "groupsCheckedListBox", "Landscapes");
				Assert.Equal(new[] { Strings.MessageBox_NoPhotoSelected_GroupSet_Text }, Ui.Messages);
				Assert.Empty(Ui.Get<CheckedListBox>(form, "groupsCheckedListBox").CheckedItems);
			}
		}

		[Fact]
		public void ATagEditedInTheGridReplacesThePhotosTags()
		{
			using (Form1 form = Ui.SignedIn())
			{
				Ui.Answer(Ui.PickFiles(Ui.Files("a.jpg")));
				Ui.Click(form, "addImageToolStripButton_Click");
				Ui.Select(form, 0);
				GridItem tags = Root(form).GridItems["Flickr"].GridItems["Tags"];
				// What the grid's string list editor hands back.
				object[] arguments = { new[] { "city", "New York" }, null };
				// Called through reflection on the grid item's runtime type, with the same two
				// arguments the editor passes.
				Assert.True((bool)tags.GetType().GetMethod("SetValue").Invoke(tags, arguments));
				// The edit replaces the photo's tag array in the tags table.
				Assert.Equal(new[] { "city", "New York" }, Tags(form)[Rows(form)[0]]);
			}
		}

		[Fact]
		public void TheViewMenuSwitchesTheListsView()
		{
			using (Form1 form = Ui.SignedIn())
			{
				ListView list = Ui.Get<ListView>(form, "thumbsListView");
				Ui.Click(form, "detailsToolStripMenuItem_Click");
				// Details maps to View.Details, list to SmallIcon, and thumbnails to LargeIcon.
				Assert.Equal(View.Details, list.View);
				Ui.Click(form, "listToolStripMenuItem_Click");
				Assert.Equal(View.SmallIcon, list.View);
				Ui.Click(form, "thumbnailsToolStripMenuItem_Click");
				Assert.Equal(View.LargeIcon, list.View);
			}
		}

		// The desktop's default program is xdg-open: a stand-in on PATH writes down what it opens.
		[Fact]
		public void DoubleClickOpensThePhotoInTheDefaultProgram()
		{
			// A new temporary folder is put first on PATH so its xdg-open is found before any
			// other; the script adds each path it is given as a line of opened.txt.
			string bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "uploadrxl-" + Guid.NewGuid().ToString("N"))).FullName;
			string opened = Path.Combine(bin, "opened.txt");
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
			// It must be executable before the form runs it, hence the wait.
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x " + Path.Combine(bin, "xdg-open")) { UseShellExecute = false }).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
			using (Form1 form = Ui.SignedIn())
			{
				Ui.Answer(Ui.PickFiles(Ui.Files("a.jpg")));
				Ui.Click(form, "addImageToolStripButton_Click");
				Ui.Select(form, 0);
				Ui.Call(form, "thumbsListView_DoubleClick", Ui.Get<ListView>(form, "thumbsListView"), EventArgs.Empty);
				Ui.Call(form, "photoPictureBox_DoubleClick", form, EventArgs.Empty);
				// Polls at most 50 times, 100 ms apart, so about five seconds, until both calls
				// have written their line, since the opened program runs apart from the test.
				for (int wait = 0; wait < 50 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 2); wait++) Thread.Sleep(100);
				// Both the list's double-click and the preview's open the same full path.
				Assert.Equal(new[] { Rows(form)[0], Rows(form)[0] }, File.ReadAllLines(opened));
			}
		}

		private static string[] Rows(Form1 form)
		{
			ListView list = Ui.Get<ListView>(form, "thumbsListView");
			UploadItems items = Ui.Get<UploadItems>(form, "uploadItems");
			Assert.Equal(list.Items.Count, items.Count);
			Assert.Equal(list.Items.Count, items.ThumbsImageList.Images.Count);
			Assert.All(list.Items.Cast<ListViewItem>(), row => Assert.Equal(row.Text, items[row.Index].FullName));
			// Image index equal to row index means thumbnail n in the image list belongs to row n.
			Assert.All(list.Items.Cast<ListViewItem>(), row => Assert.Equal(row.Index, row.ImageIndex));
			return list.Items.Cast<ListViewItem>().Select(row => row.Text).ToArray();
		}

		private static Hashtable Tags(Form1 form)
		{
			// Keyed by a photo's full path, with a string array of its tags as the value.
			return Ui.Get<Tags>(form, "tagsHashTable");
		}

		private static GridItem Root(Form1 form)
		{
			// Climbing Parent from the selected grid item reaches the root, whose children are the
			// categories.
			GridItem item = Ui.Get<PropertyGrid>(form, "photoPropertyGrid").SelectedGridItem;
			while (item.Parent != null) item = item.Parent;
			return item;
		}
	}
}
