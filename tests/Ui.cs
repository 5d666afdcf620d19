using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UploadrXL.Properties;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace UploadrXL.Tests
{
	/// <summary>
	/// Drives Form1 as the program joins it: its private handlers through reflection, and its
	/// modal dialogs answered in turn by a timer on the test's thread.
	/// </summary>
	internal static class Ui
	{
		public const string Token = "72157600000000000-example";
		public static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;
		// The text of every message box shown since the last Answer.
		public static readonly List<string> Messages = new List<string>();

		[ThreadStatic] private static Queue<Action<Form>> answers;
		[ThreadStatic] private static Timer timer;

		public static T Get<T>(object target, string field)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (info != null) return (T)info.GetValue(target);
			}
			throw new MissingFieldException(field);
		}

		public static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
		}

		public static void Click(Form1 form, string handler)
		{
			Call(form, handler, form, EventArgs.Empty);
		}

		// A fresh copy of the example account, FLICKR_ACCOUNT_DIR pointing at it and its token
		// stored, in English.
		public static string NewAccount()
		{
			string account = Path.Combine(Path.GetTempPath(), "uploadrxl-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(account);
			foreach (string file in Directory.GetFiles(Path.Combine(Here, "ExampleAccount"))) File.Copy(file, Path.Combine(account, Path.GetFileName(file)));
			Environment.SetEnvironmentVariable("FLICKR_ACCOUNT_DIR", account);
			Settings.Default.FlickrToken = Token;
			Settings.Default.Language = new System.Globalization.CultureInfo("en-US");
			return account;
		}

		public static Form1 SignedIn()
		{
			NewAccount();
			return Open();
		}

		// A new folder with these files: a .jpg is the test photo (EXIF data, keywords beach and
		// sunset), a .txt a text file, anything else a PNG without keywords.
		public static string[] Files(params string[] names)
		{
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "uploadrxl-" + Guid.NewGuid().ToString("N"))).FullName;
			string[] paths = names.Select(name => Path.Combine(folder, name)).ToArray();
			foreach (string path in paths)
			{
				if (path.EndsWith(".jpg")) File.Copy(Path.Combine(Here, "data", "photo.jpg"), path);
				else if (path.EndsWith(".txt")) File.WriteAllText(path, "not a photo");
				else using (Bitmap bitmap = new Bitmap(8, 6)) bitmap.Save(path, ImageFormat.Png);
			}
			return paths;
		}

		public static void Tick(Form1 form, string listBox, string item, bool check = true)
		{
			CheckedListBox list = Get<CheckedListBox>(form, listBox);
			list.SetItemChecked(list.Items.IndexOf(item), check);
			Application.DoEvents();
		}

		public static void Select(Form1 form, params int[] rows)
		{
			ListView list = Get<ListView>(form, "thumbsListView");
			foreach (ListViewItem item in list.Items) item.Selected = rows.Contains(item.Index);
			Application.DoEvents();
		}

		public static Form1 Open()
		{
			if (answers == null) Answer();
			Form1 form = new Form1();
			form.Show();
			Application.DoEvents();
			return form;
		}

		// Answers the modal windows that open next, one answer each, in turn; any further one is
		// closed with Cancel so that no test waits on it.
		public static void Answer(params Action<Form>[] next)
		{
			Messages.Clear();
			answers = new Queue<Action<Form>>(next);
			if (timer != null) return;
			timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f.DialogResult == DialogResult.None);
				if (dialog == null) return;
				FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				if (text != null) Messages.Add((string)text.GetValue(dialog));
				// Posted, so that a dialog the answer opens in turn is answered by the next tick.
				Action<Form> answer = answers.Count > 0 ? answers.Dequeue() : Press(DialogResult.Cancel);
				dialog.BeginInvoke(answer, dialog);
			};
			timer.Start();
		}

		public static Action<Form> Press(DialogResult result)
		{
			return dialog => dialog.DialogResult = result;
		}

		// Types the sign-in code on the Account page of the preferences and presses OK.
		public static Action<Form> SignIn(string code)
		{
			return dialog =>
			{
				Get<TextBox>(dialog, "codeTextBox").Text = code;
				Get<Button>(dialog, "okButton").PerformClick();
			};
		}

		// Picks files in the open file dialog and presses Open.
		public static Action<Form> PickFiles(params string[] files)
		{
			return dialog =>
			{
				// Mono's dialog: its chosen files, and closed as its Open button closes it.
				FileDialog fileDialog = Get<FileDialog>(dialog, "owner");
				typeof(FileDialog).GetField("fileNames", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fileDialog, files);
				typeof(FileDialog).GetField("disable_form_closed_event", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fileDialog, true);
				dialog.DialogResult = DialogResult.OK;
			};
		}
	}
}
