/*
 * Main window of an image uploader for Flickr. The user adds image files by picking files or a
 * folder, or by dropping them; each file is shown as a row with a thumbnail, a preview, and a
 * property grid of tags and EXIF values. The user ticks Flickr sets and groups for each photo,
 * then sends the selected rows to Flickr with their sets, groups and tags. Row i of
 * thumbsListView, uploadItems[i] and thumbnail i always describe the same file, so every handler
 * finds a photo's UploadItem through its row index. Tags are kept apart in tagsHashTable, keyed by
 * full path. Load authenticates and fills the set and group lists before the other handlers can
 * use them.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using FlickrNet;
using UploadrXL.EXIF;
using UploadrXL.Entities;
using UploadrXL.Properties;
using UploadrXL.Resources;

#endregion

namespace UploadrXL
{
	#region Form1 Class

	/// <summary>
	/// Holds the Flickr client and token, the upload list, per-photo set and group choices, and the
	/// tags; all of its work runs on the UI thread.
	/// </summary>
	public class Form1 : Form
	{
		#region Members

		private const bool		ONLINE				= true;
		/// <summary>
		/// Passed with the token to the Flickr client built in InitializeFlickrAccess.
		/// </summary>
		internal const string	STR_SHAREDSECRET	= "YOUR_FLICKR_SHARED_SECRET";
		internal const string	STR_FLICKRKEY		= "YOUR_FLICKR_API_KEY";
		/// <summary>
		/// Assigned only in InitializeFlickrAccess, and only when a token exists; the set and group
		/// fills and the uploads all go through it.
		/// </summary>
		private Flickr			flickr;
		/// <summary>
		/// Read from Settings; an empty string means no account has been linked yet.
		/// </summary>
		private string			token				= string.Empty;
		/// <summary>
		/// Maps each set title to its set id. FillPhotoSetsList fills it, and
		/// setsCheckedListBox_ItemCheck looks up the id by the ticked item's text. A duplicate
		/// title makes Hashtable.Add throw.
		/// </summary>
		private Hashtable		photosetsHashtable;
		/// <summary>
		/// Maps each group name to its group id, filled and read the same way as
		/// photosetsHashtable.
		/// </summary>
		private Hashtable		photogroupsHashtable;
		/// <summary>
		/// Full file path to a string[] of keywords. A folder add fills it from IPTC data, a file
		/// add or a drop stores an empty array, a grid edit replaces the entry, and UploadPhoto
		/// sends it as the photo's tags.
		/// </summary>
		private Tags			tagsHashTable		= new Tags();
		private ImageManager	imageManager		= new ImageManager();
		/// <summary>
		/// Holds one UploadItem per list row, plus the thumbnail ImageList; index-aligned with
		/// thumbsListView.Items.
		/// </summary>
		private UploadItems		uploadItems			= new UploadItems();
		/// <summary>
		/// While true, both ItemCheck handlers return at once, so checks set by code do not edit
		/// any UploadItem.
		/// </summary>
		private bool				_blockCheckEvent;
		/// <summary>
		/// Becomes true once the first AuthCheckToken call succeeds.
		/// </summary>
		private bool				_authenticated;
		/// <summary>
		/// Read before each photo in the upload loop; when true, the loop stops before the next
		/// photo.
		/// </summary>
		private bool				cancelUpload;
		private System.Windows.Forms.CheckedListBox setsCheckedListBox;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.CheckedListBox groupsCheckedListBox;
		private TD.SandDock.SandDockManager sandDockManager1;
		private TD.SandDock.DockContainer leftSandDock;
		private System.Windows.Forms.PictureBox photoPictureBox;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ListView thumbsListView;
		private System.Windows.Forms.PropertyGrid photoPropertyGrid;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton addImageToolStripButton;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton uploadToolStripButton;
		private System.Windows.Forms.ToolStripButton addFolderToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ColumnHeader photo;
		private System.Windows.Forms.ColumnHeader path;
		private System.ComponentModel.IContainer components;
		private TD.SandDock.DockContainer dockContainer1;
		private TD.SandDock.DockControl setsDockControl;
		private TD.SandDock.DockControl groupsDockControl;
		private TD.SandDock.DockContainer rightSandDock;
		private TD.SandDock.DockControl propertiesDockControl;
		private System.Windows.Forms.ToolStripDropDownButton viewToolStripSplitButton;
		private System.Windows.Forms.ToolStripMenuItem thumbnailsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripButton preferencesToolStripButton;
		private System.Windows.Forms.ContextMenuStrip resetContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton aboutToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton toolStripButton1;

		#endregion


		#region Constructor

		/// <summary>
		/// InitializeComponent must come first, because the next two calls set properties on the
		/// controls it creates.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
			ReadFormState();
			LoadUILanguage();
			photosetsHashtable				= new Hashtable();
			photogroupsHashtable			= new Hashtable();
			// The 100x100 size matches the 100 passed to MakeThumbnail in CreateUploadItem.
			uploadItems.ThumbsImageList		= new ImageList();
			uploadItems.ThumbsImageList.ImageSize = new Size(100, 100);
			uploadItems.ThumbsImageList.ColorDepth =        ColorDepth.Depth32Bit;
			ClearPictureBox();
		}

		// Clears the PictureBox and shows the template image.
		private void ClearPictureBox()
		{
			photoPictureBox.BackColor	= Color.White;
			// Loads the bitmap from a resource embedded in the assembly of this type, with the
			// name resolved in that type's namespace.
			photoPictureBox.Image		= new Bitmap(GetType(), "uploadrXL.bmp");
		}

		// Reads the previous form size and position (restores it).
		private void ReadFormState()
		{
			Size					= Settings.Default.WindowSize;
			Location				= Settings.Default.WindowLocation;
			WindowState				= Settings.Default.WindowState;
			// A window saved while minimized opens in the normal state instead.
			if(WindowState == FormWindowState.Minimized)
			{
				WindowState = FormWindowState.Normal;
			}
		}
		
		// Saves the form's settings (size, location and window state).
		private void SaveFormState()
		{
			Settings.Default.WindowSize      = Size;
			Settings.Default.WindowLocation  = Location;
			Settings.Default.WindowState     = WindowState;
			// A failed save is reported, and closing still goes on, because FormClosing does not
			// cancel.
			try
			{
				Settings.Default.Save();
			}
			catch (Exception x)
			{
				MessageBox.Show(this, "UploadrXL was unable to save your settings.\r\n\r\n" + x.Message, "Could not save settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		#endregion


		#region Language_SetUpUI

		/// <summary>
		/// Sets the UI culture of the current thread, then reassigns every localized control text.
		/// It runs from the constructor, and again after Preferences closes with OK. If the stored
		/// language cannot be applied, en-US is used, saved and applied.
		/// </summary>
		private void LoadUILanguage()
		{
			try
			{	
				Thread.CurrentThread.CurrentUICulture = Settings.Default.Language;
			}
			catch(Exception)
			{
				MessageBox.Show(this,"Could not load the preferred language, loaded the default (English)","Error loading language",MessageBoxButtons.OK,MessageBoxIcon.Error);
				Settings.Default.Language = new CultureInfo("en-US");
				Settings.Default.Save();
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
			}
			this.Text										= Strings.AplicationTitle;
			refreshToolStripMenuItem.Text					= Strings.SetsGroupsContextMenu_Refresh_Title;
			refreshToolStripMenuItem.ToolTipText			= Strings.SetsGroupsContextMenu_Refresh_ToolTip;
			groupsDockControl.Text							= Strings.MyGroupsSidebar;
			setsDockControl.Text							= Strings.MySetsSidebar;
			propertiesDockControl.Text						= Strings.PropertiesSidebar;
			addImageToolStripButton.Text					= Strings.AddImageButton_Text;
			addImageToolStripButton.ToolTipText				= Strings.AddImageButton_ToolTip;
			addFolderToolStripButton.Text					= Strings.AddFolderButton_Text;
			addFolderToolStripButton.ToolTipText			= Strings.AddFolderButton_ToolTip;
			viewToolStripSplitButton.Text					= Strings.DisplayStyleButton_Text;
			viewToolStripSplitButton.ToolTipText			= Strings.DisplayStyleButton_ToolTip;
			preferencesToolStripButton.Text					= Strings.PreferencesButton_Text;
			preferencesToolStripButton.Text					= Strings.PreferencesButton_Text;
			aboutToolStripButton.Text						= Strings.AboutButton_Text;
			aboutToolStripButton.ToolTipText				= Strings.AboutButton_ToolTip;
			uploadToolStripButton.Text						= Strings.UploadButton_Text;
			uploadToolStripButton.ToolTipText				= Strings.UploadButton_ToolTip;
			thumbnailsToolStripMenuItem.Text				= Strings.DisplayStyleItem_Thumbnails_Text;
			thumbnailsToolStripMenuItem.ToolTipText			= Strings.DisplayStyleItem_Thumbnails_ToolTip;
			detailsToolStripMenuItem.Text					= Strings.DisplayStyleItem_Details_Text;
			detailsToolStripMenuItem.ToolTipText			= Strings.DisplayStyleItem_Details_ToolTip;
			listToolStripMenuItem.Text						= Strings.DisplayStyleItem_List_Text;
			listToolStripMenuItem.ToolTipText				= Strings.DisplayStyleItem_List_ToolTip;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Authenticates first; the set and group lists are filled only when that succeeded, and a
		/// failed fill is shown as the full exception text.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			InitializeFlickrAccess();
			try
			{
				if(_authenticated)
				{
					FillPhotoSetsList();
					FillPhotoGroupsList();
				}
			}
			catch(Exception x)
			{
				MessageBox.Show(x.ToString());
			}
		}

		/// <summary>
		/// Reads the token from Settings. With none, it offers the Preferences dialog and, after
		/// OK, calls itself again to read the token that was entered; Cancel at the first box
		/// returns without one. With a token, it builds the client and checks the token with
		/// Flickr, then puts the user name in the title. A FlickrException leaves _authenticated
		/// false, and only code 9999 is reported.
		/// </summary>
		private void InitializeFlickrAccess()
		{
			if(Settings.Default.FlickrToken != null ) token		 = Settings.Default.FlickrToken;
			if(token == string.Empty)
			{
				DialogResult result = MessageBox.Show(this,Strings.MessageBox_NoAccountInfo_Text, Strings.MessageBox_NoAccountInfo_Title,MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				if(result == DialogResult.OK)
				{
					PreferencesForm prefs = new PreferencesForm();
					// Disables every tab from index 1 on, so only the first tab can be used.
					for(int x = 1; x < prefs.tabControl1.TabPages.Count; x++) prefs.tabControl1.TabPages[x].Enabled = false;
					result = prefs.ShowDialog();
					Application.DoEvents();
					if(result.Equals(DialogResult.OK))
					{
						InitializeFlickrAccess();
					}
				}
				else return;
			}
			if(!token.Equals(String.Empty))
			{
				try
				{
					flickr = new Flickr(STR_FLICKRKEY, STR_SHAREDSECRET, token);
					// Throws on a rejected token, so _authenticated is set only after this call
					// succeeds.
					flickr.AuthCheckToken(token);
					_authenticated = true;
					Auth auth      = flickr.AuthCheckToken(token);
					Person user    = flickr.PeopleGetInfo(auth.User.UserId);
					Text           = Strings.AplicationTitle + " - " + user.UserName;
				}
				catch (FlickrException x)
				{
					if(x.Code == 9999)
					{
						MessageBox.Show(this,Strings.MessageBox_FlickrUnreachable_Text, Strings.MessageBox_FlickrUnreachable_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		// Eventhandler for listview selection change
		private void thumbsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A preview, the set and group checks and the properties are shown only for a single
			// selection; none or several clear all three.
			if(thumbsListView.SelectedItems.Count == 1)
			{
				ChangeCursor(Cursors.AppStarting);
				// ChangeCursor lets pending mouse events run, and a box selection among them can
				// change the selection again; its own call of this handler has then shown it.
				if(thumbsListView.SelectedItems.Count != 1) { ChangeCursor(Cursors.Default); return; }
				// The row index is also the UploadItem index, since rows and items are appended
				// together.
				int index					= thumbsListView.SelectedItems[0].Index;
				UploadItem uploadItem		= uploadItems[index];
				// Clearing comes first, because SetCheckedListBoxes only adds checks and would
				// leave the previous photo's ticks behind.
				ClearCheckedListBoxes();
				SetCheckedListBoxes(uploadItem);
				// The preview is made at the picture box's current width.
				photoPictureBox.Image		= imageManager.MakeImage(uploadItem.FullName,photoPictureBox.Width);
				DisplayPhotoProperties(uploadItem.FullName);
				ChangeCursor(Cursors.Default);
			}
			else
			{
				ClearPictureBox();
				ClearCheckedListBoxes();
				photoPropertyGrid.SelectedObject = null;
			}
		}

		// Set the checkboxes in the listboxes.
		private void SetCheckedListBoxes(UploadItem item)
		{
			// SetItemCheckState raises ItemCheck at once; with the flag set, restoring a photo's
			// saved ticks cannot add them to its lists a second time.
			_blockCheckEvent = true;
			foreach (PhotoGroup g in item.PhotoGroups)
			{
				// Sets and groups are found by name, because both lists are sorted and positions
				// change when they are refilled.
				int index = groupsCheckedListBox.FindStringExact(g.PhotoGroupName);
				groupsCheckedListBox.SetItemCheckState(index,CheckState.Checked);
			}
			foreach (PhotoSet s in item.PhotoSets)
			{
				int index = setsCheckedListBox.FindStringExact(s.PhotoSetName);
				setsCheckedListBox.SetItemChecked(index,true);
			}
			Application.DoEvents();
			_blockCheckEvent = false;
		}


		private void ClearCheckedListBoxes()
		{
			_blockCheckEvent = true;
			// CheckedIndices is copied first, because unchecking an item changes that collection
			// while it is being walked.
			foreach(int index in new ArrayList(setsCheckedListBox.CheckedIndices))
			{
				setsCheckedListBox.SetItemCheckState(index,CheckState.Unchecked);
			}
			foreach (int index in new ArrayList(groupsCheckedListBox.CheckedIndices))
			{
				groupsCheckedListBox.SetItemCheckState(index,CheckState.Unchecked);
			}
			Application.DoEvents();
			_blockCheckEvent = false;
		}

		// Add folder button clicked
		private void addFolderToolStripButton_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog browseFolders	= new FolderBrowserDialog();
			browseFolders.Description = Strings.AddFolderDialog_Text;
			if(browseFolders.ShowDialog(this) == DialogResult.OK)
			{
				Application.DoEvents();
				// The new-list question is asked only when a list already exists; Cancel there
				// abandons the add.
				if(uploadItems.Count > 0)
				{
					if(!StartNewList()) return;
				}
				DirectoryInfo directoryInfo		= new DirectoryInfo(browseFolders.SelectedPath);
				ArrayList fileInfoArrayList		= new ArrayList();
				try
				{
					// GetFiles reads only the top level of the folder; subfolders are not
					// searched.
					foreach(FileInfo fileInfo in directoryInfo.GetFiles())
					{
						ChangeCursor(Cursors.AppStarting);
						// Lower-casing lets ".JPG" and ".Jpeg" match the cases below.
						string extension = fileInfo.Extension.ToLower();
						switch(extension)
						{
						case ".jpg":
						case ".jpeg":
						case ".png":
						case ".tif":
						case ".tiff":
						case ".bmp":
						case ".gif":
							ArrayList records_list		= new ArrayList();
							string [] keywords			= new string[0];
							// Reads the IPTC keyword records of application record 2; null means
							// the file has none.
							IPTCData.IPTCRecord [] keywordRecords = IPTCData.IPTCMetaData.FromFile(fileInfo.FullName).GetRecords(2, IPTCData.APPRecordType.Keywords);

							if (keywordRecords != null)
							{
								foreach (IPTCData.IPTCRecord rec in keywordRecords) 
								{
									records_list.Add(rec.StringValue);
								}

								// The array is stored in the table before CopyTo fills it, and
								// both refer to the same array, so the stored entry ends up
								// holding the keywords. With two keyword records, a length-2 array
								// is stored and then both strings are copied in.
								keywords							= new string[records_list.Count];
								// Set the current tags.
								tagsHashTable[fileInfo.FullName] = keywords;
								records_list.CopyTo(keywords);
							}
							// Files without keyword records get an empty array, so every listed
							// path has an entry for UploadPhoto to send.
							if (!tagsHashTable.ContainsKey(fileInfo.FullName))
							{
								// Add them to the hashtable.
								tagsHashTable.Add(fileInfo.FullName,keywords);
							}
							fileInfoArrayList.Add(fileInfo);
							break;
						default:
							// Files with any other extension are skipped, and never reach the
							// list.
							continue;
						}
					}
					// Add files to list.
					PopulateThumbsListView(fileInfoArrayList);
				}
				finally{ChangeCursor(Cursors.Default);}
			}
		}

		// Add image button clicked
		private void addImageToolStripButton_Click(object sender, System.EventArgs e)
		{
			// Create the filter
			string filter = string.Format("{0} (*.jpg;*.jpeg)|*.jpg;*.jpeg|{1} (*.png)|*.png|{2} (*.tif;*.tiff)|*.tif;*.tiff|{3} (*.bmp)|*.bmp|{4} (*.gif)|*.gif|{5}|*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.bmp;*.gif|{6} (*.*)|*.*", Strings.Extensions_Jpg_Description, Strings.Extensions_Png_Description, Strings.Extensions_Tiff_Description, Strings.Extensions_Bmp_Description, Strings.Extensions_Gif_Description, Strings.Extensions_AllPossible_Description, Strings.Extensions_All_Description);
			
			OpenFileDialog dlg			= new OpenFileDialog();
			dlg.Filter					= filter;
			// FilterIndex is 1-based: index 6 is the sixth description/pattern pair, the combined
			// pattern for all seven extensions.
			dlg.FilterIndex				= 6; // All possible
			dlg.Multiselect				= true;

			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				if(uploadItems.Count > 0) {if(!StartNewList()) return;}
				try
				{
					ChangeCursor(Cursors.AppStarting);
					ArrayList fileInfoArrayList	= new ArrayList();
					foreach(string filePath in dlg.FileNames)
					{
						// Files picked here get no IPTC keywords, only an empty tag array, unless
						// the path already has an entry.
						if(!tagsHashTable.ContainsKey(filePath)) tagsHashTable.Add(filePath,new string[0]);
						fileInfoArrayList.Add(new FileInfo(filePath));
					}
					// Add files to list.
					PopulateThumbsListView(fileInfoArrayList);
				}
				finally{ChangeCursor(Cursors.Default);}
			}
		}

		// About button clicked
		private void aboutToolStripButton_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutForm = new AboutForm();
			aboutForm.ShowDialog(this);
		}

		// Thumbnails listview menu item option clicked
		private void thumbnailsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			thumbsListView.View = View.LargeIcon;
		}

		// Details listview menu item option clicked
		private void detailsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			thumbsListView.View = System.Windows.Forms.View.Details;
		}

		// List listview menu item option clicked
		private void listToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// The List menu item uses SmallIcon view, not View.List.
			thumbsListView.View = System.Windows.Forms.View.SmallIcon;
		}

		// Upload button clicked
		private void uploadToolStripButton_Click(object sender, System.EventArgs e)
		{
			if(!_authenticated)
			{
				// A failed sign-in gets one more try here before the upload is refused.
				InitializeFlickrAccess();
			}
			Cursor oldCursor = Cursor.Current;
			ChangeCursor(Cursors.WaitCursor);
			try
			{
				if(!_authenticated)
				{
					MessageBox.Show("Hmm... still not authenticated.");
					return;
				}
				int index = 0;
				toolStripProgressBar2.Visible = true;
				toolStripProgressBar2.Minimum = 0;
				// The bar's value is set before index is incremented, so it shows finished photos.
				// With 4 selected, the bar shows 0, 1, 2, 3 while the label shows 25, 50, 75 and
				// 100 percent.
				toolStripProgressBar2.Maximum = thumbsListView.SelectedItems.Count;
				foreach(ListViewItem item in thumbsListView.SelectedItems)
				{
					if(cancelUpload) break;
					toolStripProgressBar2.Value = index++;
					// The decimal cast avoids integer division. Math.Round rounds halves to even
					// by default, so 1 of 8 gives 12.5, which shows as 12.
					decimal progress			= Math.Round(((decimal)index / thumbsListView.SelectedItems.Count) * 100,0);
					toolStripStatusLabel1.Text  = string.Format(Strings.StatusBar_UploadingImagesProgress_Text,progress, index, thumbsListView.SelectedItems.Count, uploadItems[item.Index].Name);
					// Repaints the status text before the blocking upload starts.
					Application.DoEvents();
					// An exception thrown out of UploadPhoto ends the whole batch in the catch
					// below.
					UploadPhoto(uploadItems[item.Index]);
				}
			}
			catch (Exception x)
			{
				MessageBox.Show(x.ToString());
			}
			finally
			{
				// Runs on success, on failure and on the not-authenticated return, so the bar is
				// hidden and the cursor restored in every case.
				toolStripStatusLabel1.Text   = string.Empty;
				toolStripProgressBar2.Visible = false;
				toolStripProgressBar2.Value  = 0;
				ChangeCursor(oldCursor);
			}
		}

		// Preferences button clicked
		private void preferencesToolStripButton_Click(object sender, System.EventArgs e)
		{
			ChangeCursor(Cursors.AppStarting);
			PreferencesForm prefs = new PreferencesForm();
			prefs.ShowDialog();
			if(prefs.DialogResult == DialogResult.OK)
			{
				// Texts are reloaded only when the dialog closed with OK, because the language may
				// have changed.
				LoadUILanguage();
			}
			ChangeCursor(Cursors.Default);
		}

		#endregion

		#region Private Methods

		private void DisplayPhotoProperties(string filePath)
		{
			PhotoProperties properties	= new PhotoProperties();
			// The grid gets the object first; the properties are added after it, and Refresh then
			// shows them.
			photoPropertyGrid.SelectedObject		= properties;
			// The Tags entry holds the same string[] that the table stores for this path; editing
			// it raises photoPropertyGrid_PropertyValueChanged.
			properties.Add(new CustomProperty("Tags",tagsHashTable[filePath],false,true));

			EXIFextractor exif			= new EXIFextractor(filePath, ",", "");
			// Each EXIF pair is added as a name/value property, with both sides turned into
			// strings.
			foreach (Pair p in exif) 
			{
				properties.Add(new CustomProperty(p.First.ToString(),p.Second.ToString(),true,true));
			}
			photoPropertyGrid.Refresh();
		}

		// Get the Photosets
		private void FillPhotoSetsList()
		{
			// The map and the list are cleared together so that they hold the same titles.
			// DoEvents repaints the emptied list before the network call blocks.
			photosetsHashtable.Clear();
			setsCheckedListBox.Items.Clear();
			Application.DoEvents();			
			Photosets sets = flickr.PhotosetsGetList();
			// A null or empty reply leaves both the map and the list empty.
			if(sets != null && sets.PhotosetCollection != null && sets.PhotosetCollection.Length > 0)
			{
				foreach(Photoset set in sets.PhotosetCollection)
				{
					photosetsHashtable.Add(set.Title,set.PhotosetId);
					setsCheckedListBox.Items.Add(set.Title,false);
				}
			}
		}

		// Get the photo groups
		private void FillPhotoGroupsList()
		{
			photogroupsHashtable.Clear();
			groupsCheckedListBox.Items.Clear();
			Application.DoEvents();
			// Asks Flickr for the groups that photos can be added to; each name is paired with its
			// id, the same way as sets.
			PoolGroups groups	= flickr.GroupPoolGetGroups();
			if(groups != null && groups.GroupsCollection != null && groups.GroupsCollection.Length > 0)
			{
				foreach(PoolInfo group in groups.GroupsCollection)
				{
					photogroupsHashtable.Add(group.GroupName,group.GroupId);
					groupsCheckedListBox.Items.Add(group.GroupName,false);
				}
			}
		}

		// Clears all items.
		private bool StartNewList()
		{
			// Cancel aborts the add. Yes clears the tags, list rows, upload items and thumbnails
			// together to keep their indexes aligned, and the properties of a photo no longer
			// listed; No keeps the current list and the new files are appended.
			DialogResult result = MessageBox.Show(this,Strings.MessageBox_StartNewList_Text, Strings.MessageBox_StartNewList_Title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if(result == DialogResult.Cancel)
			{
				return false;
			}
			if(result == DialogResult.Yes)
			{
				tagsHashTable.Clear();
				thumbsListView.Items.Clear();
				uploadItems.Clear();
				uploadItems.ThumbsImageList.Images.Clear();
				photoPropertyGrid.SelectedObject = null;
				return true;
			}
			// No keeps the current list, and the new files are appended after it.
			return true;
		}

		// Creates an UploadItem
		private void CreateUploadItem(FileInfo fileInfo)
		{
			// A new item starts with empty set and group lists; ticks fill them later.
			UploadItem item			= new UploadItem();
			item.PhotoSets			= new PhotoSets();
			item.PhotoGroups		= new PhotoGroups();
			item.Name				= fileInfo.Name;
			item.FullName			= fileInfo.FullName;
			uploadItems.Add(item);
			// The thumbnail is appended right after the item, so both share index Count-1.
			uploadItems.ThumbsImageList.Images.Add(imageManager.MakeThumbnail(fileInfo.FullName, 100, Color.Red, 5));
			Application.DoEvents();
		}
		
		// Creates Uploaditem and adds listview item
		private void PopulateThumbsListView(ArrayList fileInfoArrayList)
		{
			int index = 0;
			toolStripProgressBar2.Visible = true;
			toolStripProgressBar2.Minimum = 0;
			toolStripProgressBar2.Maximum = fileInfoArrayList.Count;
			// Binding the thumbnail list lets the LargeIcon view show the images.
			thumbsListView.LargeImageList = uploadItems.ThumbsImageList;
			try
			{
				foreach(FileInfo fileInfo in fileInfoArrayList)
				{
					toolStripProgressBar2.Value = index++;
					// Same progress scheme as the upload loop: 3 files show 33, 67 and 100
					// percent.
					decimal progress		    = Math.Round(((decimal)index / fileInfoArrayList.Count) * 100,0);
					toolStripStatusLabel1.Text  = string.Format(Strings.StatusBar_LoadingImagesProgress_Text,progress,index, fileInfoArrayList.Count, fileInfo.Name);
					Application.DoEvents();
					CreateUploadItem(fileInfo);
					Application.DoEvents();
					// The row text is the full path, and its image index is the item just added.
					thumbsListView.Items.Add(fileInfo.FullName,uploadItems.Count-1);

				}
			}
			finally
			{
				// Runs even when a file fails; the set and group lists become usable only once at
				// least one row exists.
				bool enableSelections = thumbsListView.Items.Count > 0;
				setsCheckedListBox.Enabled = enableSelections;
				groupsCheckedListBox.Enabled = enableSelections;
				toolStripProgressBar2.Visible = false;
				toolStripProgressBar2.Value = 0;
				toolStripStatusLabel1.Text = string.Empty;
			}
		}

		/// <summary>
		/// Uploads one file, then adds it to every set and group ticked for it and sets its tags. A
		/// missing file skips the photo silently; a failed upload, set or group add is reported and
		/// the remaining ones still run.
		/// </summary>
		private void UploadPhoto(UploadItem uploadItem)
		{
			if(!File.Exists(uploadItem.FullName)) return;
			string photoId			= string.Empty;
			try
			{
				// Returns the new photo id, which the set, group and tag calls below need.
				photoId				= flickr.UploadPicture(uploadItem.FullName);
			}
			catch(Exception x)
			{
				MessageBox.Show(string.Format("Could not upload the image '{0}'\r\nThe reason it failed was: {1}", uploadItem.Name, x.Message));
				return;
			}				
			// Sets and groups come from the photo's own PhotoSets and PhotoGroups, recorded when
			// they were ticked with the photo selected.
			for (int iSetsChecked = 0; iSetsChecked <= uploadItem.PhotoSets.Count - 1; iSetsChecked++) 
			{
				try
				{
					flickr.PhotosetsAddPhoto(photoId,uploadItem.PhotoSets[iSetsChecked].PhotoSetId);
				}
				catch(Exception x)
				{
					MessageBox.Show(string.Format("Could not add the image to the set '{0}'\r\nThe reason it failed was: {1}", uploadItem.PhotoSets[iSetsChecked].PhotoSetName, x.Message));				
				}
			}
			for (int iGroupsChecked = 0; iGroupsChecked < uploadItem.PhotoGroups.Count; iGroupsChecked++) 
			{
				try
				{
					flickr.GroupPoolAdd(photoId, uploadItem.PhotoGroups[iGroupsChecked].PhotoGroupId);
				}
				catch(Exception x)
				{
					MessageBox.Show(string.Format("Could not add the image to the group '{0}'\r\nThe reason it failed was: {1}", uploadItem.PhotoGroups[iGroupsChecked].PhotoGroupName, x.Message));				
				}
			}
			// Not wrapped like the set and group adds, so an exception here goes to
			// uploadToolStripButton_Click, which reports it and stops the batch.
			flickr.PhotosAddTags(photoId, (string [])tagsHashTable[uploadItem.FullName]);
		}

		// Files dropped on the thumbs listview
		private void thumbsListView_DragDrop(object sender, DragEventArgs e)
		{
			// A file drop carries a string[] of full paths.
			string [] droppedFiles = (string [])e.Data.GetData(DataFormats.FileDrop);
			if(droppedFiles.Length > 0)
			{
				// Brings the window to the front so that the new-list question appears over it.
				Activate();
				if(uploadItems.Count > 0) {if(!StartNewList()) return;}
				ArrayList fileInfoArrayList	= new ArrayList();
				foreach(string filePath in droppedFiles)
				{
					if(!tagsHashTable.ContainsKey(filePath)) tagsHashTable.Add(filePath,new string[0]);
					fileInfoArrayList.Add(new FileInfo(filePath));
				}
				PopulateThumbsListView(fileInfoArrayList);
			}
		}

		// Only accept files dragged onto the thumbs listview
		private void thumbsListView_DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops show the copy cursor; any other data is refused.
			if(e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
				return;
			}
			e.Effect = DragDropEffects.None;
		}

		// Change the cursor
		private void ChangeCursor(Cursor cursor)
		{
			// DoEvents lets the new cursor show before long work. It also runs pending events,
			// which can raise other handlers.
			this.Cursor = cursor;
			Application.DoEvents();
		}

		private void setsDockControl_DockChanged(object sender, System.EventArgs e)
		{
		
		}

		// Form closing
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Window size, position and state are saved on every close.
			SaveFormState();
		}

		// Handles thumbs listview double click and starts the windows 
		// default program associated with the viewer
		private void thumbsListView_DoubleClick(object sender, System.EventArgs e)
		{
			// The list view is the sender; the row under the double click is selected by then, and
			// its first selected item picks the file.
			int index			 = ((ListView)sender).SelectedItems[0].Index;
			UploadItem uploadItem = uploadItems[index];
			ExecuteImage(uploadItem.FullName);
		}

		// Executes the image file in the windows default photo viewer
		private void ExecuteImage(string filepath)
		{
			// Process.Start with a file path opens it in the program associated with its
			// extension; Mono cannot, so on Unix the desktop's xdg-open is asked to.
			if(Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", "\"" + filepath + "\"");
			else System.Diagnostics.Process.Start(filepath);
		}

		// Item of group listview was checked
		private void groupsCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the state changes, and e.NewValue is the state about to be
			// set.
			if(_blockCheckEvent) return;
			if(!CheckIfUploadItemSelected(e)) return;
			// With several rows selected, only the first selected photo is changed.
			UploadItem uploadItem	 = uploadItems[thumbsListView.SelectedItems[0].Index];
			string name				 = groupsCheckedListBox.Items[e.Index].ToString();
			PhotoGroup photoGroup	 = new PhotoGroup();
			// The group id is looked up from the list item's text, which is the group name.
			photoGroup.PhotoGroupId	 = photogroupsHashtable[name].ToString();
			photoGroup.PhotoGroupName= name;
			// Unchecking removes every entry with that name, so repeated entries go too.
			if(e.NewValue == CheckState.Checked) uploadItem.PhotoGroups.Add(photoGroup);
			else uploadItem.PhotoGroups.RemoveAll(g => g.PhotoGroupName == name);
		}

		// Item of sets listview was checked
		private void setsCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if(_blockCheckEvent) return;
			if(!CheckIfUploadItemSelected(e)) return;
			UploadItem uploadItem			 = uploadItems[thumbsListView.SelectedItems[0].Index];
			string name						 = setsCheckedListBox.Items[e.Index].ToString();
			PhotoSet photoSet				 = new PhotoSet();
			// The set id is looked up by title, the same way as groups.
			photoSet.PhotoSetId				 = photosetsHashtable[name].ToString();
			photoSet.PhotoSetName			 = name;
			if(e.NewValue == CheckState.Checked) uploadItem.PhotoSets.Add(photoSet);
			else uploadItem.PhotoSets.RemoveAll(s => s.PhotoSetName == name);
		}

		// check if there is actually a photo selected.
		private bool CheckIfUploadItemSelected(ItemCheckEventArgs e)
		{
			// The lists are enabled once rows exist, even when no row is selected, so this check
			// is still needed.
			if(thumbsListView.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, Strings.MessageBox_NoPhotoSelected_GroupSet_Text, Strings.MessageBox_NoPhotoSelected_GroupSet_Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Setting NewValue back to CurrentValue cancels the tick that was about to happen.
				e.NewValue = e.CurrentValue;
				return false;
			}
			return true;
		}

		// PictureBox double clicked, execute image.
		private void photoPictureBox_DoubleClick(object sender, EventArgs e)
		{
			// The image opens only when exactly one row is selected, the same rule the preview
			// follows.
			if(thumbsListView.SelectedItems.Count == 1)
			{
				int index			 = thumbsListView.SelectedItems[0].Index;
				UploadItem uploadItem = uploadItems[index];
				ExecuteImage(uploadItem.FullName);
			}
		}

		// Refresh Sets and Groups list
		private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Turns off the FlickrNet cache so that both lists are read fresh; finally turns it
			// back on even when a fill fails.
			Flickr.CacheDisabled = true;
			Cursor oldCursor = Cursor.Current;
			ChangeCursor( Cursors.AppStarting );
			try
			{
				// Groups are filled before sets, so a failure here leaves the set list as it was.
				// Ticks for the selected photo are not restored after a refill.
				FillPhotoGroupsList();
				FillPhotoSetsList();
			}
			catch(Exception x)
			{
				MessageBox.Show(x.Message);
			}
			finally
			{
				ChangeCursor( oldCursor );
				Flickr.CacheDisabled = false;
			}
		}

		// A property value has been changed from the custom EXIF list.
		private void photoPropertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			int index = thumbsListView.SelectedItems[0].Index;
			UploadItem uploadItem		= uploadItems[index];
			// Stores the edited grid item's value as the selected photo's tags, but only if that
			// path already has an entry.
			if (tagsHashTable.ContainsKey(uploadItem.FullName))
			{
				tagsHashTable[uploadItem.FullName] = e.ChangedItem.Value;
			}
		}

		#endregion

		
		#region Clean up

		/// <summary>
		/// Disposes the components container, which owns the context menu, then the form itself.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// Builds and lays out every control and wires all the handlers above. The set and group
		/// lists start disabled, tick on a single click, and are sorted, so handlers find their
		/// items by text, not by position. The list view accepts drops.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.setsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.resetContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.sandDockManager1 = new TD.SandDock.SandDockManager();
            this.leftSandDock = new TD.SandDock.DockContainer();
            this.groupsDockControl = new TD.SandDock.DockControl();
            this.setsDockControl = new TD.SandDock.DockControl();
            this.photoPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.photoPictureBox = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.thumbsListView = new System.Windows.Forms.ListView();
            this.photo = new System.Windows.Forms.ColumnHeader();
            this.path = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.addImageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.addFolderToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.viewToolStripSplitButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.thumbnailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.uploadToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.preferencesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.aboutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar2 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.dockContainer1 = new TD.SandDock.DockContainer();
            this.propertiesDockControl = new TD.SandDock.DockControl();
            this.rightSandDock = new TD.SandDock.DockContainer();
            this.resetContextMenuStrip.SuspendLayout();
            this.leftSandDock.SuspendLayout();
            this.groupsDockControl.SuspendLayout();
            this.setsDockControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.photoPictureBox)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.propertiesDockControl.SuspendLayout();
            this.rightSandDock.SuspendLayout();
            this.SuspendLayout();
            // 
            // setsCheckedListBox
            // 
            this.setsCheckedListBox.CheckOnClick = true;
            this.setsCheckedListBox.ContextMenuStrip = this.resetContextMenuStrip;
            this.setsCheckedListBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.setsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setsCheckedListBox.Enabled = false;
            this.setsCheckedListBox.FormattingEnabled = true;
            this.setsCheckedListBox.Location = new System.Drawing.Point(0, 0);
            this.setsCheckedListBox.Name = "setsCheckedListBox";
            this.setsCheckedListBox.Size = new System.Drawing.Size(250, 394);
            this.setsCheckedListBox.Sorted = true;
            this.setsCheckedListBox.TabIndex = 3;
            this.setsCheckedListBox.ThreeDCheckBoxes = true;
            this.setsCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.setsCheckedListBox_ItemCheck);
            // 
            // resetContextMenuStrip
            // 
            this.resetContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem});
            this.resetContextMenuStrip.Name = "resetContextMenuStrip";
            this.resetContextMenuStrip.Size = new System.Drawing.Size(140, 26);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("refreshToolStripMenuItem.Image")));
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.refreshToolStripMenuItem.Text = "Refresh list";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // groupsCheckedListBox
            // 
            this.groupsCheckedListBox.CheckOnClick = true;
            this.groupsCheckedListBox.ContextMenuStrip = this.resetContextMenuStrip;
            this.groupsCheckedListBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.groupsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupsCheckedListBox.Enabled = false;
            this.groupsCheckedListBox.FormattingEnabled = true;
            this.groupsCheckedListBox.Location = new System.Drawing.Point(0, 0);
            this.groupsCheckedListBox.Name = "groupsCheckedListBox";
            this.groupsCheckedListBox.Size = new System.Drawing.Size(250, 679);
            this.groupsCheckedListBox.Sorted = true;
            this.groupsCheckedListBox.TabIndex = 0;
            this.groupsCheckedListBox.ThreeDCheckBoxes = true;
            this.groupsCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.groupsCheckedListBox_ItemCheck);
            // 
            // sandDockManager1
            // 
            this.sandDockManager1.OwnerForm = this;
            // 
            // leftSandDock
            // 
            this.leftSandDock.Controls.Add(this.groupsDockControl);
            this.leftSandDock.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftSandDock.DockingHints = TD.SandDock.DockingHints.None;
            this.leftSandDock.Guid = new System.Guid("09288886-fec7-4422-bbbc-e06204e5dc71");
            this.leftSandDock.LayoutSystem = new TD.SandDock.SplitLayoutSystem(250, 400, System.Windows.Forms.Orientation.Horizontal, new TD.SandDock.LayoutSystemBase[] {
            new TD.SandDock.ControlLayoutSystem(250, 730, new TD.SandDock.DockControl[] {
                        this.groupsDockControl}, this.groupsDockControl)});
            this.leftSandDock.Location = new System.Drawing.Point(0, 0);
            this.leftSandDock.Manager = this.sandDockManager1;
            this.leftSandDock.Name = "leftSandDock";
            this.leftSandDock.Size = new System.Drawing.Size(254, 730);
            this.leftSandDock.TabIndex = 10;
            // 
            // groupsDockControl
            // 
            this.groupsDockControl.Controls.Add(this.groupsCheckedListBox);
            this.groupsDockControl.Guid = new System.Guid("9b6b6987-ad6f-44ab-a856-390f510aa2b5");
            this.groupsDockControl.Location = new System.Drawing.Point(0, 16);
            this.groupsDockControl.Name = "groupsDockControl";
            this.groupsDockControl.Size = new System.Drawing.Size(250, 691);
            this.groupsDockControl.TabIndex = 2;
            this.groupsDockControl.Text = "My Groups";
            // 
            // setsDockControl
            // 
            this.setsDockControl.Controls.Add(this.setsCheckedListBox);
            this.setsDockControl.Guid = new System.Guid("9b6b6987-ad6f-44ab-a856-390f510aa2b5");
            this.setsDockControl.Location = new System.Drawing.Point(4, 16);
            this.setsDockControl.Name = "setsDockControl";
            this.setsDockControl.Size = new System.Drawing.Size(250, 399);
            this.setsDockControl.TabIndex = 2;
            this.setsDockControl.Text = "My Sets";
            this.setsDockControl.DockChanged += new System.EventHandler(this.setsDockControl_DockChanged);
            // 
            // photoPropertyGrid
            // 
            this.photoPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.photoPropertyGrid.HelpVisible = false;
            this.photoPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.photoPropertyGrid.Name = "photoPropertyGrid";
            this.photoPropertyGrid.Size = new System.Drawing.Size(250, 249);
            this.photoPropertyGrid.TabIndex = 1;
            this.photoPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.photoPropertyGrid_PropertyValueChanged);
            // 
            // photoPictureBox
            // 
            this.photoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.photoPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.photoPictureBox.Location = new System.Drawing.Point(3, 16);
            this.photoPictureBox.Name = "photoPictureBox";
            this.photoPictureBox.Size = new System.Drawing.Size(636, 286);
            this.photoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.photoPictureBox.TabIndex = 14;
            this.photoPictureBox.TabStop = false;
            this.photoPictureBox.WaitOnLoad = true;
            this.photoPictureBox.DoubleClick += new System.EventHandler(this.photoPictureBox_DoubleClick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(254, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.toolStripContainer1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(646, 730);
            this.splitContainer1.SplitterDistance = 395;
            this.splitContainer1.TabIndex = 15;
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panel1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(642, 352);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(642, 391);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(642, 352);
            this.panel1.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.thumbsListView);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(642, 352);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Images";
            // 
            // thumbsListView
            // 
            this.thumbsListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.thumbsListView.AllowDrop = true;
            this.thumbsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.photo,
            this.path});
            this.thumbsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbsListView.HideSelection = false;
            this.thumbsListView.Location = new System.Drawing.Point(3, 16);
            this.thumbsListView.Name = "thumbsListView";
            this.thumbsListView.ShowItemToolTips = true;
            this.thumbsListView.Size = new System.Drawing.Size(636, 333);
            this.thumbsListView.TabIndex = 0;
            this.thumbsListView.UseCompatibleStateImageBehavior = false;
            this.thumbsListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.thumbsListView_DragEnter);
            this.thumbsListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.thumbsListView_DragDrop);
            this.thumbsListView.DoubleClick += new System.EventHandler(this.thumbsListView_DoubleClick);
            this.thumbsListView.SelectedIndexChanged += new System.EventHandler(this.thumbsListView_SelectedIndexChanged);
            // 
            // photo
            // 
            this.photo.Text = "Foto";
            this.photo.Width = 125;
            // 
            // path
            // 
            this.path.Text = "Locatie";
            this.path.Width = 283;
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowItemReorder = true;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addImageToolStripButton,
            this.addFolderToolStripButton,
            this.toolStripSeparator2,
            this.viewToolStripSplitButton,
            this.toolStripSeparator1,
            this.uploadToolStripButton,
            this.toolStripSeparator3,
            this.preferencesToolStripButton,
            this.aboutToolStripButton,
            this.toolStripSeparator4,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(642, 39);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 17;
            // 
            // addImageToolStripButton
            // 
            this.addImageToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("addImageToolStripButton.Image")));
            this.addImageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addImageToolStripButton.Name = "addImageToolStripButton";
            this.addImageToolStripButton.Size = new System.Drawing.Size(132, 36);
            this.addImageToolStripButton.Text = "Foto toevoegen...";
            this.addImageToolStripButton.Click += new System.EventHandler(this.addImageToolStripButton_Click);
            // 
            // addFolderToolStripButton
            // 
            this.addFolderToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("addFolderToolStripButton.Image")));
            this.addFolderToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addFolderToolStripButton.Name = "addFolderToolStripButton";
            this.addFolderToolStripButton.Size = new System.Drawing.Size(140, 36);
            this.addFolderToolStripButton.Text = "Folder toevoegen...";
            this.addFolderToolStripButton.Click += new System.EventHandler(this.addFolderToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // viewToolStripSplitButton
            // 
            this.viewToolStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewToolStripSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.thumbnailsToolStripMenuItem,
            this.detailsToolStripMenuItem,
            this.listToolStripMenuItem});
            this.viewToolStripSplitButton.Image = ((System.Drawing.Image)(resources.GetObject("viewToolStripSplitButton.Image")));
            this.viewToolStripSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewToolStripSplitButton.Name = "viewToolStripSplitButton";
            this.viewToolStripSplitButton.Size = new System.Drawing.Size(45, 36);
            this.viewToolStripSplitButton.Text = "Weergave";
            // 
            // thumbnailsToolStripMenuItem
            // 
            this.thumbnailsToolStripMenuItem.Name = "thumbnailsToolStripMenuItem";
            this.thumbnailsToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.thumbnailsToolStripMenuItem.Text = "Mininatuur";
            this.thumbnailsToolStripMenuItem.Click += new System.EventHandler(this.thumbnailsToolStripMenuItem_Click);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.detailsToolStripMenuItem.Text = "Details";
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // listToolStripMenuItem
            // 
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            this.listToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.listToolStripMenuItem.Text = "Lijst";
            this.listToolStripMenuItem.Click += new System.EventHandler(this.listToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // uploadToolStripButton
            // 
            this.uploadToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.uploadToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("uploadToolStripButton.Image")));
            this.uploadToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uploadToolStripButton.Name = "uploadToolStripButton";
            this.uploadToolStripButton.Size = new System.Drawing.Size(88, 36);
            this.uploadToolStripButton.Text = "Upload...";
            this.uploadToolStripButton.Click += new System.EventHandler(this.uploadToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // preferencesToolStripButton
            // 
            this.preferencesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.preferencesToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("preferencesToolStripButton.Image")));
            this.preferencesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.preferencesToolStripButton.Name = "preferencesToolStripButton";
            this.preferencesToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.preferencesToolStripButton.Text = "Preferences...";
            this.preferencesToolStripButton.Click += new System.EventHandler(this.preferencesToolStripButton_Click);
            // 
            // aboutToolStripButton
            // 
            this.aboutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.aboutToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("aboutToolStripButton.Image")));
            this.aboutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.aboutToolStripButton.Name = "aboutToolStripButton";
            this.aboutToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.aboutToolStripButton.Text = "About UploadrXL...";
            this.aboutToolStripButton.Click += new System.EventHandler(this.aboutToolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.photoPictureBox);
            this.groupBox2.Controls.Add(this.statusStrip1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(642, 327);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar2,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(3, 302);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.statusStrip1.Size = new System.Drawing.Size(636, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 17;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBar2
            // 
            this.toolStripProgressBar2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar2.AutoSize = false;
            this.toolStripProgressBar2.AutoToolTip = true;
            this.toolStripProgressBar2.Name = "toolStripProgressBar2";
            this.toolStripProgressBar2.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.toolStripProgressBar2.Size = new System.Drawing.Size(150, 16);
            this.toolStripProgressBar2.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.toolStripProgressBar2.ToolTipText = "Progress";
            this.toolStripProgressBar2.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(621, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dockContainer1
            // 
            this.dockContainer1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockContainer1.DockingHints = TD.SandDock.DockingHints.None;
            this.dockContainer1.Guid = new System.Guid("09288886-fec7-4422-bbbc-e06204e5dc71");
            this.dockContainer1.LayoutSystem = new TD.SandDock.SplitLayoutSystem(250, 400);
            this.dockContainer1.Location = new System.Drawing.Point(254, 0);
            this.dockContainer1.Manager = this.sandDockManager1;
            this.dockContainer1.Name = "dockContainer1";
            this.dockContainer1.Size = new System.Drawing.Size(0, 730);
            this.dockContainer1.TabIndex = 16;
            // 
            // propertiesDockControl
            // 
            this.propertiesDockControl.Controls.Add(this.photoPropertyGrid);
            this.propertiesDockControl.Guid = new System.Guid("bb6ac1a8-3c19-4cd8-96aa-0c667d0f91e8");
            this.propertiesDockControl.Location = new System.Drawing.Point(4, 458);
            this.propertiesDockControl.Name = "propertiesDockControl";
            this.propertiesDockControl.Size = new System.Drawing.Size(250, 249);
            this.propertiesDockControl.TabIndex = 0;
            this.propertiesDockControl.Text = "Properties";
            // 
            // rightSandDock
            // 
            this.rightSandDock.Controls.Add(this.setsDockControl);
            this.rightSandDock.Controls.Add(this.propertiesDockControl);
            this.rightSandDock.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSandDock.Guid = new System.Guid("57daa6d9-999e-45b3-aed5-6b27b9f959f6");
            this.rightSandDock.LayoutSystem = new TD.SandDock.SplitLayoutSystem(250, 400, System.Windows.Forms.Orientation.Horizontal, new TD.SandDock.LayoutSystemBase[] {
            new TD.SandDock.ControlLayoutSystem(250, 437, new TD.SandDock.DockControl[] {
                        this.setsDockControl}, this.setsDockControl),
            new TD.SandDock.ControlLayoutSystem(250, 288, new TD.SandDock.DockControl[] {
                        this.propertiesDockControl}, this.propertiesDockControl)});
            this.rightSandDock.Location = new System.Drawing.Point(900, 0);
            this.rightSandDock.Manager = this.sandDockManager1;
            this.rightSandDock.Name = "rightSandDock";
            this.rightSandDock.Size = new System.Drawing.Size(254, 730);
            this.rightSandDock.TabIndex = 1;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1154, 730);
            this.Controls.Add(this.dockContainer1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.leftSandDock);
            this.Controls.Add(this.rightSandDock);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "[uploadrXL]";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.resetContextMenuStrip.ResumeLayout(false);
            this.leftSandDock.ResumeLayout(false);
            this.groupsDockControl.ResumeLayout(false);
            this.setsDockControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.photoPictureBox)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.propertiesDockControl.ResumeLayout(false);
            this.rightSandDock.ResumeLayout(false);
            this.ResumeLayout(false);

        }




		#region Main

		/// <summary>
		/// Windows Forms needs a single-threaded apartment for its dialogs and drag and drop.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Runs the message loop until the main window closes.
			Application.Run(new Form1());
		}

		#endregion

	}

	#endregion

}
