/// <summary>
/// Loads fonts into a private GDI+ font collection from temporary files and finds families by name.
/// A file source is copied into a shared copy directory under the temp path. A byte-array source is
/// written into a per-instance GUID subfolder of a shared data directory. Each source is keyed by a
/// hex hash of its path or bytes, so it is added once per instance. Construction empties both
/// directories. Disposal frees the collection, then deletes the tracked files and the session
/// folder, retrying locked files.
/// </summary>
internal sealed class TemporaryFontLoader : System.IDisposable
{
	/// <summary>
	/// Shared by every instance; built once in the static constructor from the temp path and a
	/// table string, as is fontDataDirectory.
	/// </summary>
	private static readonly string fontCopyDirectory;

	private static readonly string fontDataDirectory;

	/// <summary>
	/// Created lazily by the first byte-array font and reused for the rest of this instance's life.
	/// </summary>
	private string sessionDirectory;

	/// <summary>
	/// Set by DeleteTempFiles; when it is false, disposal falls back to clearing the whole data
	/// directory.
	/// </summary>
	private bool filesDeleted;

	private bool disposed;

	private System.Drawing.Text.PrivateFontCollection fontCollection;

	/// <summary>
	/// Hex keys of sources already added, so a repeated request skips loading.
	/// </summary>
	private readonly System.Collections.Generic.List<string> loadedKeys;

	/// <summary>
	/// Every file handed to the collection; these are deleted during disposal.
	/// </summary>
	private readonly System.Collections.Generic.List<string> tempFiles = new System.Collections.Generic.List<string>();

	[System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "RemoveFontResourceEx", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
	private static extern int RemoveFontResourceEx(string fileName, int flags, nint reserved);

	public TemporaryFontLoader()
	{
		fontCollection = new System.Drawing.Text.PrivateFontCollection();
		loadedKeys = new System.Collections.Generic.List<string>();
		PrepareDirectories();
	}

	static TemporaryFontLoader()
	{
		fontCopyDirectory = PathUtil2.fnew(new string[2]
		{
			System.IO.Path.GetTempPath(),
			StringTable5.Lookup(-844205797)
		});
		fontDataDirectory = PathUtil2.fnew(new string[2]
		{
			System.IO.Path.GetTempPath(),
			StringTable5.Lookup(-844205781)
		});
	}

	public void Dispose()
	{
		ReleaseResources(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Frees the collection first so its files can be deleted afterwards; once disposed is set, any
	/// later call returns at once.
	/// </summary>
	protected void ReleaseResources(bool disposing)
	{
		if (disposed)
		{
			return;
		}
		if (fontCollection != null)
		{
			fontCollection.Dispose();
			fontCollection = null;
		}
		DeleteTempFiles();
		if (!filesDeleted)
		{
			ClearDirectory(fontDataDirectory, create: false);
		}
		disposed = true;
	}

	public System.Drawing.FontFamily GetFontFamily(StyledFont font)
	{
		// Loads the font's data source, then looks up its family by name; the result is null when
		// no family matches.
		LoadFont(font.Font().crzm());
		return FindFamily(font.FontName());
	}

	private string GetSessionDirectory()
	{
		if (!System.IO.Directory.Exists(fontDataDirectory))
		{
			System.IO.Directory.CreateDirectory(fontDataDirectory);
		}
		if (sessionDirectory == null)
		{
			sessionDirectory = PathUtil2.fnew(new string[2]
			{
				fontDataDirectory,
				System.Guid.NewGuid().ToString()
			});
		}
		if (!System.IO.Directory.Exists(sessionDirectory))
		{
			System.IO.Directory.CreateDirectory(sessionDirectory);
		}
		return sessionDirectory;
	}

	private void LoadFont(StreamSource source)
	{
		string key = ComputeKey(source);
		// A source of neither kind gets a null key, which is also recorded, so later sources of
		// that kind return here.
		if (loadedKeys.LastIndexOf(key) > -1)
		{
			return;
		}
		if (source is FileSource2 fileSource)
		{
			string copyPath = PathUtil2.fnew(new string[2]
			{
				fontCopyDirectory,
				System.IO.Path.GetFileName(fileSource.GetPath())
			});
			// Copies are named by file name only, so two sources with the same file name in
			// different folders share one copy. An existing copy is reused without comparing its
			// contents.
			if (!System.IO.File.Exists(copyPath))
			{
				System.IO.File.Copy(fileSource.GetPath(), copyPath, overwrite: true);
			}
			fontCollection.AddFontFile(copyPath);
			tempFiles.Add(copyPath);
		}
		else if (source is ByteArraySource byteSource)
		{
			AddFontData(byteSource.efgk(), key);
		}
		loadedKeys.Add(key);
	}

	private void AddFontData(byte[] data, string name)
	{
		// The name passed in is the hex key, so identical bytes map to the same file within this
		// session folder.
		string text = PathUtil2.fnew(new string[2]
		{
			GetSessionDirectory(),
			System.IO.Path.GetFileName(name)
		});
		if (!System.IO.File.Exists(text))
		{
			System.IO.FileStream fileStream = new System.IO.FileStream(text, System.IO.FileMode.CreateNew);
			fileStream.Write(data, 0, data.Length);
			fileStream.Flush();
			fileStream.Close();
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(text);
			fileInfo.Attributes = System.IO.FileAttributes.Temporary;
		}
		fontCollection.AddFontFile(text);
		tempFiles.Add(text);
	}

	private System.Drawing.FontFamily FindFamily(string name)
	{
		System.Drawing.FontFamily fontFamily = null;
		foreach (System.Drawing.FontFamily family in fontCollection.Families)
		{
			// Keeps the last family that berf accepts, not the first.
			if (StreamCopier.berf(family.Name, name))
			{
				fontFamily = family;
			}
		}
		// Names over 31 characters also accept a family whose name is contained in the requested
		// name. For example, a 40-character name matches a family named with its first 31
		// characters.
		if (fontFamily == null && name.Length > 31)
		{
			foreach (System.Drawing.FontFamily family2 in fontCollection.Families)
			{
				if (name.Contains(family2.Name))
				{
					fontFamily = family2;
				}
			}
		}
		return fontFamily;
	}

	private void DeleteTempFiles()
	{
		// With nothing tracked, deletion counts as already done.
		if (tempFiles.Count == 0)
		{
			filesDeleted = true;
		}
		foreach (string item in tempFiles)
		{
			filesDeleted = TryDeleteFile(item);
		}
		if (sessionDirectory != null)
		{
			System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(sessionDirectory);
			if (directoryInfo.Exists)
			{
				try
				{
					directoryInfo.Delete(recursive: true);
				}
				catch
				{
					// A failed folder delete marks deletion as incomplete, so disposal then clears
					// the data directory.
					filesDeleted = false;
				}
			}
		}
		tempFiles.Clear();
	}

	private bool TryDeleteFile(string path)
	{
		// Makes up to three attempts about 100 ms apart. Between attempts it forces a garbage
		// collection and unloads the font from GDI with flag 16, the private-font flag, so that
		// open handles can be released.
		int attempts = 3;
		int attempt = 0;
		while (attempt < attempts)
		{
			try
			{
				System.IO.File.Delete(path);
				return true;
			}
			catch
			{
				System.GC.Collect();
				RemoveFontResourceEx(path, 16, System.IntPtr.Zero);
				System.Threading.Thread.Sleep(100);
				attempt++;
			}
		}
		return false;
	}

	private void PrepareDirectories()
	{
		ClearDirectory(fontCopyDirectory, create: true);
		ClearDirectory(fontDataDirectory, create: false);
	}

	private void ClearDirectory(string path, bool create)
	{
		// Any failure ends the clearing silently, leaving the remaining entries in place.
		try
		{
			System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(path);
			if (!directoryInfo.Exists)
			{
				if (create)
				{
					directoryInfo.Create();
				}
				return;
			}
			System.IO.FileInfo[] files = directoryInfo.GetFiles(StringTable5.Lookup(-844205627));
			for (int i = 0; i < files.Length; i++)
			{
				System.IO.FileInfo fileInfo = files[i];
				// Clears the read-only flag so that Delete does not fail on protected files.
				fileInfo.IsReadOnly = false;
				fileInfo.Delete();
			}
			System.IO.DirectoryInfo[] directories = directoryInfo.GetDirectories();
			for (int i = 0; i < directories.Length; i++)
			{
				directories[i].Delete(recursive: true);
			}
		}
		catch
		{
		}
	}

	private static string ComputeKey(StreamSource source)
	{
		if (source is FileSource2 fileSource)
		{
			// File sources are keyed by their path text in the system default encoding, not by
			// their contents, so a changed file at the same path keeps its key.
			return ToHexString(ComputeHash(System.Text.Encoding.Default.GetBytes(fileSource.GetPath())));
		}
		if (source is ByteArraySource byteSource)
		{
			return ToHexString(ComputeHash(byteSource.efgk()));
		}
		return null;
	}

	private static byte[] ComputeHash(byte[] data)
	{
		return new tiw().fbzf(data);
	}

	public static string ToHexString(byte[] data)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(data.Length * 2);
		for (int i = 0; i < data.Length; i++)
		{
			stringBuilder.Append(data[i].ToString(StringTable5.Lookup(-844750718)));
		}
		return stringBuilder.ToString();
	}
}
