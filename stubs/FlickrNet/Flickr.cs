// Stand-in for the FlickrNet client library and the Flickr service behind it (see README.md).
// The account is a folder named by the environment variable FLICKR_ACCOUNT_DIR, in plain text
// files of "key=value" lines: user.txt (code, token, id, name), sets.txt and groups.txt (id=title),
// and photos/<id>/ for each upload, holding the file and photo.txt with the sets, groups and tags
// it was given. Every call reads or writes those files; no cache is kept.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FlickrNet
{
	public class Flickr
	{
		private string token;

		// There is no cache to turn off: every call reads the account's files.
		public static bool CacheDisabled { get; set; }

		public Flickr(string apiKey, string sharedSecret) { }

		public Flickr(string apiKey, string sharedSecret, string token)
		{
			this.token = token;
		}

		// Sign-in: the code is the one the service shows the user once they allow the program.
		public Auth AuthGetFullToken(string code)
		{
			return SignIn("code", code, 108, "Invalid code: " + code);
		}

		public Auth AuthCheckToken(string token)
		{
			return SignIn("token", token, 98, "Invalid auth token");
		}

		public Person PeopleGetInfo(string userId)
		{
			Dictionary<string, string> user = ReadList("user.txt");
			if (user["id"] != userId) throw new FlickrException(1, "User not found: " + userId);
			return new Person { UserName = user["name"] };
		}

		public Photosets PhotosetsGetList()
		{
			AuthCheckToken(token);
			return new Photosets { PhotosetCollection = ReadList("sets.txt").Select(s => new Photoset { PhotosetId = s.Key, Title = s.Value }).ToArray() };
		}

		public PoolGroups GroupPoolGetGroups()
		{
			AuthCheckToken(token);
			return new PoolGroups { GroupsCollection = ReadList("groups.txt").Select(g => new PoolInfo { GroupId = g.Key, GroupName = g.Value }).ToArray() };
		}

		// Copies the file into photos/<id>/ and returns the new photo's id.
		public string UploadPicture(string fileName)
		{
			AuthCheckToken(token);
			DirectoryInfo photos = Directory.CreateDirectory(AccountFile("photos"));
			string photoId = (photos.GetDirectories().Length + 1).ToString();
			string folder = Directory.CreateDirectory(Path.Combine(photos.FullName, photoId)).FullName;
			File.Copy(fileName, Path.Combine(folder, Path.GetFileName(fileName)));
			File.WriteAllText(Path.Combine(folder, "photo.txt"), "file=" + Path.GetFileName(fileName) + Environment.NewLine);
			return photoId;
		}

		public void PhotosetsAddPhoto(string photoId, string photosetId)
		{
			if (!ReadList("sets.txt").ContainsKey(photosetId)) throw new FlickrException(1, "Photoset not found: " + photosetId);
			AddToPhoto(photoId, "set=" + photosetId);
		}

		public void GroupPoolAdd(string photoId, string groupId)
		{
			if (!ReadList("groups.txt").ContainsKey(groupId)) throw new FlickrException(2, "Group not found: " + groupId);
			AddToPhoto(photoId, "group=" + groupId);
		}

		public void PhotosAddTags(string photoId, string[] tags)
		{
			AddToPhoto(photoId, "tags=" + string.Join(",", tags));
		}

		private void AddToPhoto(string photoId, string line)
		{
			AuthCheckToken(token);
			string file = Path.Combine(AccountFile("photos"), photoId, "photo.txt");
			if (!File.Exists(file)) throw new FlickrException(1, "Photo not found: " + photoId);
			File.AppendAllText(file, line + Environment.NewLine);
		}

		private static Auth SignIn(string key, string value, int errorCode, string error)
		{
			Dictionary<string, string> user = ReadList("user.txt");
			if (user[key] != value) throw new FlickrException(errorCode, error);
			return new Auth { Token = user["token"], User = new User { UserId = user["id"], UserName = user["name"] } };
		}

		private static Dictionary<string, string> ReadList(string name)
		{
			Dictionary<string, string> list = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(AccountFile(name)))
			{
				int split = line.IndexOf('=');
				if (split > 0) list[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
			}
			return list;
		}

		// A missing account folder is a service that can't be reached.
		private static string AccountFile(string name)
		{
			string folder = Environment.GetEnvironmentVariable("FLICKR_ACCOUNT_DIR");
			if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) throw new FlickrException(9999, "Flickr could not be reached");
			return Path.Combine(folder, name);
		}
	}

	public class Auth
	{
		public string Token { get; set; }
		public User User { get; set; }
	}

	public class User
	{
		public string UserId { get; set; }
		public string UserName { get; set; }
	}

	public class Person
	{
		public string UserName { get; set; }
	}

	public class Photosets
	{
		public Photoset[] PhotosetCollection { get; set; }
	}

	public class Photoset
	{
		public string PhotosetId { get; set; }
		public string Title { get; set; }
	}

	public class PoolGroups
	{
		public PoolInfo[] GroupsCollection { get; set; }
	}

	public class PoolInfo
	{
		public string GroupId { get; set; }
		public string GroupName { get; set; }
	}

	public class FlickrException : Exception
	{
		public FlickrException(int code, string message) : base(message)
		{
			Code = code;
		}

		public int Code { get; private set; }
	}
}
