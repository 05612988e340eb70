/*
 * Resolves fonts by name and style from a lazily built cache that holds the font files found in a
 * list of folders plus fonts registered by name. The folders and default family name come from the
 * path source at construction and on Reload. SetPaths and RegisterFont change state under syncRoot
 * and drop the cache. GetFontCache rebuilds the cache on next use. FindFont tries the cache first,
 * then the system font registry, then the cache again with the system-font flag. The shared
 * default instance uses the system path source with system fonts turned on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;

internal class FontFactory : FontResolver
{
	/// <summary>
	/// Supplies the folder list and default family name on Reload; CreateFontCache also checks it
	/// on Windows to decide when to add registry font paths.
	/// </summary>
	private readonly IStringListHolder pathSource;
	private readonly List<NamedFontSource> entries = new List<NamedFontSource>();

	private string familyName;

	/// <summary>
	/// Together with includeSubfolders, this is read by CreateFontCache under syncRoot, and the
	/// cache is built from a clone, so a later SetPaths cannot change a scan already under way.
	/// </summary>
	private string[] paths;

	private bool includeSubfolders;

	private readonly object syncRoot = new object();

	/// <summary>
	/// Remembers the result of GetDefaultFont; SetPaths clears it so the next call searches the new
	/// folders.
	/// </summary>
	private FontData2 defaultFont;

	/// <summary>
	/// Null means the cache must be rebuilt; GetFontCache fills it on demand.
	/// </summary>
	private IFontFactory fontCache;

	private bool useSystemFonts;

	[ElementTag(false)]
	public FontFactory()
		: this(new SystemFontPathSource())
	{
		// Only the parameterless constructor turns system fonts on; FontFactory(source) leaves the
		// flag false.
		SetUseSystemFonts(value: true);
	}

	public FontFactory(IStringListHolder source)
	{
		pathSource = source;
		// Any exception from Reload is swallowed, so construction never fails; the factory keeps
		// whatever state Reload reached before the throw.
		try
		{
			Reload();
		}
		catch (Exception)
		{
		}
	}

	public FontFactory(FontFactory other)
		: this()
	{
		// Runs the parameterless constructor first, which reloads from the system source with
		// system fonts on. It then takes a copy of the other factory's folders, always scanned
		// with subfolders, and its family name. Registered entries are not copied.
		SetPaths(other.ClonePaths(), includeSubfolders: true);
		familyName = other.familyName;
	}

	private static readonly FontFactory defaultInstance = new FontFactory();

	public string GetFamilyName()
	{
		return familyName;
	}

	public void SetFamilyName(string value)
	{
		familyName = value;
	}

	[ElementTag(false)]
	public string[] GetPaths()
	{
		return pathSource.GetPaths();
	}

	public void AddPath(string path)
	{
		// Replaces the whole folder list with this one folder, scanned without subfolders.
		SetPaths(new string[1] { path }, includeSubfolders: false);
	}

	public void SetPaths(string[] folders, bool includeSubfolders)
	{
		if (folders == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843619160));
		}

		bool lockTaken = false;
		try
		{
			// Clearing the cache and the default font in the same locked step means no reader can
			// pair the new folders with a cache built from the old ones.
			Monitor.Enter(syncRoot, ref lockTaken);
			paths = folders;
			this.includeSubfolders = includeSubfolders;
			fontCache = null;
			defaultFont = null;
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncRoot);
			}
		}
	}

	public string[] ClonePaths()
	{
		return (string[])paths.Clone();
	}

	public void Reload()
	{
		// SetPaths runs before entries are cleared and the family name is reloaded, so every font
		// registered before a Reload is discarded.
		SetPaths(pathSource.GetPaths(), includeSubfolders: true);
		entries.Clear();
		familyName = pathSource.GetDefaultFamilyName();
	}

	/// <summary>
	/// Lookup order: the cache without system fonts, then the system registry unless it is
	/// disabled, then the cache again with the useSystemFonts flag. A font found in a configured
	/// folder therefore wins over the system one with the same name.
	/// </summary>
	public override FontData2 FindFont(string name, FontStyle style)
	{
		FontData2 font = GetFontCache().FindFont(name, style, false);
		if (font != null)
		{
			return font;
		}

		if (!SystemFontRegistry.IsDisabled()) {
			FontData2 systemFont = SystemFontRegistry.GetInstance().FindFont(name, style);
			if (systemFont != null)
			{
				return systemFont;
			}
		}

		return GetFontCache().FindFont(name, style, GetUseSystemFonts());
	}

	public void RegisterFont(string name, string path)
	{
		bool lockTaken = false;
		try
		{
			Monitor.Enter(syncRoot, ref lockTaken);
			// Names are compared in lower case, so "Arial" and "arial" are the same font and the
			// first path registered wins. Adding a new font resets an existing font cache.
			if (FindEntry(name) != null)
			{
				return;
			}

			NamedFontSource item = new NamedFontSource();
			item.SetPath(path);
			item.SetName(name.ToLower());
			entries.Add(item);
			fontCache = null;
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncRoot);
			}
		}
	}

	public NamedFontSource FindEntry(string name)
	{
		// Entries are stored in lower case by RegisterFont, so lowering the argument makes the
		// linear search case-insensitive.
		name = name.ToLower();
		foreach (NamedFontSource entry in entries)
		{
			if (entry.GetName() == name)
			{
				return entry;
			}
		}

		return null;
	}

	internal override FontData2 GetFallbackFont(FontStyle style)
	{
		// Looks up the family name that the path source supplied on the last Reload.
		return GetFontCache().FindFont(familyName, style, GetUseSystemFonts());
	}

	internal override FontData2 GetDefaultFont()
	{
		FontData2 font = GetFontCache().GetDefaultFont();
		if (font == null)
		{
			if (defaultFont == null)
			{
				// The current folders are saved because Reload resets them to the source paths and
				// clears the registered entries.
				string[] savedPaths = paths;
				bool savedIncludeSubfolders = includeSubfolders;
				Reload();
				defaultFont = GetFallbackFont(FontStyle.Regular);
				if (defaultFont == null)
				{
					// If the family fallback fails, the platform's default UI font family is
					// tried.
					defaultFont = GetFontCache().FindFont(SystemFonts.DefaultFont.FontFamily.Name, FontStyle.Regular, GetUseSystemFonts());
				}

				// SetPaths clears defaultFont, so the result is held in a local and assigned again
				// afterwards. The entries and family name stay as Reload left them.
				FontData2 found = defaultFont;
				SetPaths(savedPaths, savedIncludeSubfolders);
				font = (defaultFont = found);
			}
			else
			{
				font = defaultFont;
			}
		}

		return font;
	}

	protected IFontFactory GetFontCache()
	{
		// Double-checked: the unlocked test skips the lock once a cache exists, and the second
		// test stops two threads from both building one.
		if (fontCache == null)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(syncRoot, ref lockTaken);
				if (fontCache == null)
				{
					fontCache = CreateFontCache();
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(syncRoot);
				}
			}
		}

		return fontCache;
	}

	[ElementTag(false)]
	private IFontFactory CreateFontCache()
	{
		string[] folders;
		bool recursive;
		bool lockTaken = false;
		try
		{
			// Monitor is reentrant, so this lock succeeds when called from GetFontCache, which
			// already holds it.
			Monitor.Enter(syncRoot, ref lockTaken);
			folders = ClonePaths();
			recursive = includeSubfolders;
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncRoot);
			}
		}

		// Keys are full file paths, so a file reached through overlapping folders is added only
		// once.
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		foreach (string folder in folders)
		{
			if (!StreamCopier.DirectoryExists(folder))
			{
				continue;
			}

			CollectFontFiles(folder, recursive, dictionary);
			// On Windows, registry font paths are added for each scanned folder that also appears
			// in the path source's list. Repeats collapse into the same keys.
			if (PlatformHelper.DetectPlatform() == PlatformKind.Windows)
			{
				string[] sourcePaths = pathSource.GetPaths();
				foreach (string sourcePath in sourcePaths)
				{
					if (sourcePath == folder)
					{
						PlatformHelper.AddRegistryPaths(dictionary);
						break;
					}
				}
			}
		}

		// Registered named sources go before the scanned files in the array given to the cache.
		List<StreamSource> list = new List<StreamSource>();
		foreach (NamedFontSource item in entries)
		{
			list.Add(item);
		}

		foreach (string key in dictionary.Keys)
		{
			list.Add(new FileSource2(key));
		}

		return CreateFontCache(list.ToArray());
	}

	/// <summary>
	/// Override point that lets subclasses supply a different cache over the same sources.
	/// </summary>
	protected virtual IFontFactory CreateFontCache(StreamSource[] sources)
	{
		return new FontFileCache(sources);
	}

	[ElementTag(false)]
	private static void CollectFontFiles(string dir, bool recursive, Dictionary<string, string> files)
	{
		// Errors are swallowed per directory: a folder that fails stops its own scan and the scan
		// of its subfolders, but files already added stay in the dictionary.
		try
		{
			string[] found = Directory.GetFiles(dir);
			for (int i = 0; i < found.Length; i++)
			{
				string file = found[i];
				files[file] = file;
			}

			if (recursive)
			{
				string[] directories = Directory.GetDirectories(dir);
				for (int i = 0; i < directories.Length; i++)
				{
					CollectFontFiles(directories[i], recursive: true, files);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public static FontFactory GetDefault()
	{
		return defaultInstance;
	}

	public List<NamedFontSource> GetEntries()
	{
		// Returns the live list, not a copy; changes to it bypass the lock and do not drop the
		// cache.
		return entries;
	}

	public bool GetUseSystemFonts()
	{
		return useSystemFonts;
	}

	public void SetUseSystemFonts(bool value)
	{
		useSystemFonts = value;
	}
}
