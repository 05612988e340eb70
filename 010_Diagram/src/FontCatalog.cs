/*
 * Process-wide font lookup: one shared instance keeps search folders and optional extra font
 * streams, and lazily builds a FontResolver2 from every file found. Lookups go through
 * GetFontSource, and SetFolders and SetExtraFonts clear the resolver under syncRoot so the next
 * lookup rescans. If the resolver finds no font, GetDefaultFont falls back to an embedded font
 * that is loaded once.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

internal sealed class FontCatalog : FontFactory
{
	private string[] folders;
	private bool recursive;
	private FontFace fallbackFont;
	private FontResolver2 resolver;
	private StreamSource[] extraFonts;
	private bool extraFontsFixed;
	private readonly object syncRoot = new object();

	/// <summary>
	/// Exceptions from Reset are swallowed, leaving whatever folder state was reached.
	/// </summary>
	[ConditionalWrite(false)]
	private FontCatalog()
	{
		try
		{
			Reset();
		}
		catch (Exception)
		{
		}
	}

	private static readonly FontCatalog instance = new FontCatalog();

	public void SetFolder(string folder)
	{
		string[] list = new string[1];
		list[0] = folder;
		SetFolders(list, false);
	}

	public void SetFolders(string[] folders, bool recursive)
	{
		if (folders == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(-231348118));
		}
		lock (syncRoot)
		{
			this.folders = folders;
			this.recursive = recursive;
			// Dropping the resolver makes the next GetFontSource call rescan.
			resolver = null;
		}
	}

	public string[] GetFolders()
	{
		return (string[])folders.Clone();
	}

	/// <summary>
	/// Unlike SetFolders, this takes no lock and leaves any built resolver in place, so that
	/// resolver keeps the old folders until it is cleared elsewhere.
	/// </summary>
	internal void SetFolderList(string[] folders)
	{
		this.folders = (string[])folders.Clone();
	}

	/// <summary>
	/// With no folders yet, this uses the platform search paths; otherwise it re-applies a copy of
	/// the current list. Either way the search becomes recursive.
	/// </summary>
	public void Reset()
	{
		if (folders == null)
		{
			ArrayList paths = PlatformUtil.GetSearchPaths();
			string[] searchFolders = new string[paths.Count];
			for (int i = 0; i < paths.Count; i++)
			{
				string path = (string)paths[i];
				searchFolders[i] = path;
			}
			SetFolders(searchFolders, true);
			return;
		}
		string[] copy = new string[folders.Length];
		for (int i = 0; i < copy.Length; i++)
		{
			copy[i] = folders[i];
		}
		SetFolders(copy, true);
	}

	public override FontFace TryCreateFont(string name, FontStyle style)
	{
		return GetFontSource().FindFontByName(name, style);
	}

	[ConditionalWrite(true)]
	public FontFace FindFontByStyle(FontStyle style, string text)
	{
		return GetFontSource().FindFontForText(style, text);
	}

	internal override FontFace CreateFont(FontStyle style)
	{
		return GetFontSource().FindDefaultFont(style);
	}

	internal override FontFace GetDefaultFont()
	{
		FontFace font = GetFontSource().FindAnyFont();
		if (font == null)
		{
			return GetFallbackFont();
		}
		return font;
	}

	/// <summary>
	/// Double-checked build: the second read inside the lock keeps two threads from each creating a
	/// resolver.
	/// </summary>
	protected override FontResolver2 GetFontSource()
	{
		FontResolver2 current = resolver;
		if (current == null)
		{
			lock (syncRoot)
			{
				current = resolver;
				if (current == null)
				{
					current = CreateResolver();
					resolver = current;
				}
			}
		}
		return current;
	}

	private FontFace GetFallbackFont()
	{
		if (fallbackFont == null)
		{
			lock (syncRoot)
			{
				if (fallbackFont == null)
				{
					fallbackFont = LoadEmbeddedFont();
				}
			}
		}
		return fallbackFont;
	}

	[ConditionalWrite(false)]
	private FontResolver2 CreateResolver()
	{
		string[] searchFolders;
		bool searchRecursive;
		// The folders and the flag are read together under the lock, so a concurrent SetFolders
		// cannot mix old and new values.
		lock (syncRoot)
		{
			searchFolders = GetFolders();
			searchRecursive = recursive;
		}
		// Entries are keyed by path, so duplicates collapse, including the user font folder and
		// registry paths that are added again for every non-empty folder on platform 0.
		IDictionary files = DictionaryFactory.ftc();
		foreach (string folder in searchFolders)
		{
			if (DataConversionHelper.HasContent(folder))
			{
				CollectFontFiles(folder, searchRecursive, files);
				if ((int)PlatformUtil.DetectPlatform() == 0)
				{
					string userFonts = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.GetString2(-231348099));
					CollectFontFiles(userFonts, searchRecursive, files);
					PlatformUtil.AddRegistryPaths(files);
				}
			}
		}
		ArrayList sources = new ArrayList();
		foreach (object key in files.Keys)
		{
			sources.Add(new FileStreamSource(key.ToString()));
		}
		if (extraFonts != null)
		{
			foreach (StreamSource source in extraFonts)
			{
				sources.Add(source);
			}
		}
		StreamSource[] sourceArray = sources.ToArray(typeof(StreamSource)) as StreamSource[];
		return new FontResolver2(sourceArray);
	}

	private static FontFace LoadEmbeddedFont()
	{
		using (Stream stream = PlatformUtil.OpenEmbeddedResource(StringTable.GetString2(-231348157)))
		{
			byte[] data = DataConversionHelper.ReadAllBytes(stream);
			BinaryDocumentParser parser = new BinaryDocumentParser();
			return parser.ReadFromBytes(data, null);
		}
	}

	[ConditionalWrite(false)]
	internal static void CollectFontFiles(string folder, bool recursive, IDictionary files)
	{
		// An I/O error silently ends the scan of this folder; files already collected stay.
		try
		{
			string[] fileNames = Directory.GetFiles(folder);
			foreach (string fileName in fileNames)
			{
				files[fileName] = fileName;
			}
			if (recursive)
			{
				string[] subFolders = Directory.GetDirectories(folder);
				foreach (string subFolder in subFolders)
				{
					CollectFontFiles(subFolder, true, files);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	internal void SetExtraFonts(StreamSource[] sources, bool fix)
	{
		// Once a call with fix true has run, calls with fix false are ignored.
		if (!extraFontsFixed || fix)
		{
			lock (syncRoot)
			{
				extraFonts = sources;
				if (fix)
				{
					extraFontsFixed = true;
				}
				resolver = null;
			}
		}
	}

	public static FontCatalog GetInstance()
	{
		return instance;
	}
}
