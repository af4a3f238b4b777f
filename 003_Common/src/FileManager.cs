/*
 * Resolves file locations in the app's private storage: a base folder, a cache folder inside it,
 * and fixed names for small state files. GetFileText looks for a name in the base folder, then the
 * cache, then the packaged assets. Writes go to the cache or to a full path. GetImageResource and
 * GetImage map a name to a drawable prefixed with the game version, and GetImage falls back to a
 * downloaded additional file. GetMD5 gives hashes as lowercase hex.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.Res;
using Java.IO;
using File = System.IO.File;

namespace Common
{
	public static class FileManager
	{
		public static String IncludedFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		public static String FileCachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Alvenix", "Cache");
		public static String FirstRunFilePath = Path.Combine(FileCachePath, "firstrun.datetime");
		public static String InterstitialHistoryPath = Path.Combine(FileCachePath, "interstitialhistory.bin");
		public static String LastInterstitialDisplayPath = Path.Combine(FileCachePath, "lastinterstitialdisplay.bin");
		public static String TosAcceptedPath = Path.Combine(FileCachePath, "termsofservice.accepted");

		public static String GetFileText(String filename)
		{
			// A file placed directly in the base folder takes precedence over both the cache and
			// the packaged asset.
			String overriddenDatabasePath = Path.Combine(IncludedFilesPath, filename);

			if (File.Exists(overriddenDatabasePath))
				return File.ReadAllText(overriddenDatabasePath);

			String updatedCachePath = Path.Combine(FileCachePath, filename);

			if (File.Exists(updatedCachePath))
				return File.ReadAllText(updatedCachePath);

			// Opening the asset throws when the name is found in none of the three places.
			using (var reader = new StreamReader(Application.Context.Assets.Open(filename)))
			{
				return reader.ReadToEnd();
			}
		}

		public static void SetFileText(String filename, String contents)
		{
			String path = Path.Combine(FileCachePath, filename);
			// Mkdirs creates the whole cache path, including its parent folders, and does nothing
			// if it already exists.
			var directory = new Java.IO.File(FileCachePath);
			directory.Mkdirs();
			var file = new Java.IO.File(path);
			file.CreateNewFile();
			// Create truncates, so a shorter text replaces an older, longer file whole.
			var writer = File.Create(path);
			// UTF-8 with no byte order mark, as GetFileText reads it back.
			var data = System.Text.Encoding.UTF8.GetBytes(contents);
			writer.Write(data, 0, data.Length);
			writer.Flush();
			writer.Close();
		}

		public static void SaveFile(String fullNameAndPath, byte[] fileData)
		{
			// Null data writes nothing and leaves any existing file unchanged.
			if (fileData == null)
				return;

			// Only the cache folder is created. When fullNameAndPath lies in another folder, that
			// folder must already exist.
			var directory = new Java.IO.File(FileCachePath);
			directory.Mkdirs();
			var file = new Java.IO.File(fullNameAndPath);
			file.CreateNewFile();
			var writer = File.Create(fullNameAndPath);
			writer.Write(fileData, 0, fileData.Length);
			writer.Flush();
			writer.Close();
		}

		/// <summary>
		/// Writes UTF-8 text into the cache folder, replacing what was there.
		/// </summary>
		public static void WriteFile(String filename, String text)
		{
			Directory.CreateDirectory(FileCachePath);
			File.WriteAllText(Path.Combine(FileCachePath, filename), text);
		}

		/// <summary>
		/// Writes the bytes to the full path, creating its folder, replacing what was there.
		/// </summary>
		public static void WriteFile(String fullNameAndPath, byte[] fileData)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(fullNameAndPath));
			File.WriteAllBytes(fullNameAndPath, fileData);
		}

		/// <summary>
		/// Looks only in the cache folder, unlike GetFileText, and returns null when an existing
		/// file cannot be opened.
		/// </summary>
		public static Stream GetFileStream(String filename)
		{
			String path = Path.Combine(FileCachePath, filename);

			if (File.Exists(path))
			{
				try
				{
					return File.Open(path, FileMode.Open);
				}
				catch (Exception)
				{
					return null;
				}
			}

			// Create blank file if it doesn't exist
			String blankFilePath = Path.Combine (FileCachePath, filename);

			if (!File.Exists (blankFilePath)) {
				var temporaryFile = new Java.IO.File (blankFilePath);
				temporaryFile.CreateNewFile ();

				// The file is opened and then deleted. On Android's file system the open handle
				// stays readable, so the caller gets a zero-length stream and no file is left
				// behind. AppendUpdate returns early on such a stream.
				Stream tempStream = File.Open (blankFilePath, FileMode.Open);
				temporaryFile.Delete ();

				return tempStream;
			} 

			// Reached only if the file appears between the two existence checks above.
			return File.Open(blankFilePath, FileMode.Open);
		}

		/// <summary>
		/// Gets the drawable resource for the current game version (e.g.: {version}_{filename}),
		/// falling back to the provided default drawable resource.
		/// </summary>
		/// <returns>The drawable resource id.</returns>
		/// <param name="context">Context.</param>
		/// <param name="filename">Filename.</param>
		/// <param name="defaultResource">Default resource.</param>
		public static Int32 GetImageResource(Activity context, String filename, Int32 defaultResource)
		{
			// Android resource names cannot hold hyphens, so "team-logo" with version Id "v2" is
			// looked up as drawable "v2_team_logo". GetIdentifier returns 0 when no such resource
			// exists.
			filename = filename.Replace("-", "_");
			String versionFilename = string.Format ("{0}_{1}", ConfigurationManager.CurrentGameVersion.Id, filename);
			int resourceId = context.Resources.GetIdentifier (versionFilename, "drawable", context.PackageName);

			if (resourceId == 0)
				return defaultResource;

			return resourceId;
		}

		public static Java.IO.File GetImage(Activity context, String filename)
		{
			filename = filename.Replace("-", "_");
			String versionFilename = string.Format ("{0}_{1}", ConfigurationManager.CurrentGameVersion.Id, filename);
			int resourceId = context.Resources.GetIdentifier (versionFilename, "drawable", context.PackageName);

			if (resourceId == 0) {
				// Turns every underscore back into a hyphen, including any that were in the name
				// to begin with, so "a_b-c" is searched as "a-b-c.png".
				var originalName = filename.Replace ("_", "-");
				var artFile = ConfigurationManager.CurrentConfiguration.AdditionalFiles.FirstOrDefault (x => x.Name == originalName + ".png");

				if (artFile != null) {
					filename = artFile.GetPath ();
				}
			}

			// When neither a drawable nor an additional file matches, the File wraps the bare
			// underscored name as a relative path.
			return new Java.IO.File(filename);
		}

		public static String GetMD5(Byte[] bytes)
		{
			// BitConverter gives "AB-CD-…", and removing the dashes and lowering the case leaves
			// 32 lowercase hex characters.
			return BitConverter
				.ToString (System.Security.Cryptography.MD5.Create ().ComputeHash (bytes))
				.Replace ("-", "")
				.ToLower ();
		}
	}
}
