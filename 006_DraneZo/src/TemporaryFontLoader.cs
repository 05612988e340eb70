/*
 * Loads fonts into a private GDI+ font collection by putting them on disk under the temp path,
 * then finds families by name. Fonts from a file are copied into a shared cache folder under a
 * hash of their path. Fonts from a byte array are written into a per-instance GUID folder under a
 * session root, named by a hash of their bytes. Each loaded key is remembered so a repeated source
 * is skipped, and every file written or copied is tracked. Construction empties both folders;
 * Dispose releases the collection, deletes the tracked files with retries and removes the session
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal sealed class TemporaryFontLoader : IDisposable
{
    /// <summary>
    /// Null until the first byte-array font arrives; then it is fixed to one GUID-named folder
    /// under SessionRootDirectory for the life of the instance.
    /// </summary>
    private string sessionDirectory;

    /// <summary>
    /// Holds the outcome of the last cleanup step that set it. When it is false, Dispose falls back
    /// to clearing the whole session root.
    /// </summary>
    private bool filesDeleted;

    private bool disposed;

    [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "RemoveFontResourceEx")]
    private static extern int RemoveFontResourceEx(string fileName, int flags, IntPtr reserved);

    private PrivateFontCollection fontCollection;

    /// <summary>
    /// Hash keys of the sources already added, so LoadFont returns early on a repeat.
    /// </summary>
    private readonly List<string> loadedKeys;

    /// <summary>
    /// Every file given to the collection, whether a cache copy or a written byte array, so that
    /// disposal can delete it.
    /// </summary>
    private readonly List<string> tempFiles = new List<string>();

    /// <summary>
    /// Static, so every instance shares the same cache folder.
    /// </summary>
    private static readonly string FontCacheDirectory = PathUtil.JoinSegments(new string[2]
    {
        Path.GetTempPath(),
        StringDecoder2.DecodeString(1581244309)
    });

    private static readonly string SessionRootDirectory = PathUtil.JoinSegments(new string[2]
    {
        Path.GetTempPath(),
        StringDecoder2.DecodeString(1581244325)
    });

    public TemporaryFontLoader()
    {
        fontCollection = new PrivateFontCollection();
        loadedKeys = new List<string>();
        // Clears the cache folder and creates it if it is missing. Clears the session root but
        // does not create it; GetSessionDirectory creates it on demand.
        PrepareDirectories();
    }

    public void Dispose()
    {
        Dispose11(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The disposed flag makes repeat calls do nothing. The collection is released before deletion
    /// because files still loaded in it can stay locked.
    /// </summary>
    protected void Dispose11(bool disposing)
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
            // Any error here is swallowed inside ClearDirectory, so disposal does not throw
            // because of it.
            ClearDirectory(SessionRootDirectory, createDirectory: false);
        }
        disposed = true;
    }

    public FontFamily GetFontFamily(TextFont font)
    {
        LoadFont(font.GetFont().GetSource());
        // Returns null when no loaded family matches the name.
        return FindFamily(font.GetFontName());
    }

    private string GetSessionDirectory()
    {
        // Both folders are checked on every call, so a folder removed by another cleanup is
        // created again.
        if (!Directory.Exists(SessionRootDirectory))
        {
            Directory.CreateDirectory(SessionRootDirectory);
        }
        if (sessionDirectory == null)
        {
            string[] segments = new string[2] { SessionRootDirectory, null };
            segments[1] = Guid.NewGuid().ToString();
            string text = PathUtil.JoinSegments(segments);
            sessionDirectory = text;
        }
        if (!Directory.Exists(sessionDirectory))
        {
            Directory.CreateDirectory(sessionDirectory);
        }
        return sessionDirectory;
    }

    private void LoadFont(StreamSourceBase source)
    {
        // For any source type other than a file or a byte array, the key is null. Nothing is
        // loaded, but null is recorded, so later such sources stop at the check below.
        string key = GetSourceKey(source);
        if (loadedKeys.LastIndexOf(key) > -1)
        {
            return;
        }
        FileStreamSource2 fileSource = source as FileStreamSource2;
        if (fileSource != null)
        {
            // The name is the hex path hash plus the source's extension, for example the hash
            // followed by ".ttf".
            string cachedPath = PathUtil.JoinSegments(new string[2]
            {
                FontCacheDirectory,
                key + Path.GetExtension(fileSource.GetPath())
            });
            // The cached file is named by the path hash, so a cached file with the same name
            // comes from the same source path and is reused.
            if (!File.Exists(cachedPath))
            {
                File.Copy(fileSource.GetPath(), cachedPath, overwrite: true);
            }
            fontCollection.AddFontFile(cachedPath);
            tempFiles.Add(cachedPath);
        }
        else
        {
            ByteArrayStream byteSource = source as ByteArrayStream;
            if (byteSource != null)
            {
                // A byte source's key comes from its content, so identical bytes from different
                // objects load only once.
                AddFontData(byteSource.GetData(), key);
            }
        }
        loadedKeys.Add(key);
    }

    private void AddFontData(byte[] data, string name)
    {
        // The key has no extension, so the written file is named by the bare hex hash.
        string text = PathUtil.JoinSegments(new string[2]
        {
            GetSessionDirectory(),
            Path.GetFileName(name)
        });
        // FileMode.CreateNew throws if the file exists, so a file already written by this session
        // is reused instead.
        if (!File.Exists(text))
        {
            FileStream fileStream = new FileStream(text, FileMode.CreateNew);
            fileStream.Write(data, 0, data.Length);
            fileStream.Flush();
            fileStream.Close();
            FileInfo fileInfo = new FileInfo(text);
            fileInfo.Attributes = FileAttributes.Temporary;
        }
        fontCollection.AddFontFile(text);
        tempFiles.Add(text);
    }

    /// <summary>
    /// Both loops keep going after a hit, so the last matching family wins. The loose match, a
    /// family name found inside the requested name, is tried only when there is no exact match and
    /// the name is longer than 31 characters.
    /// </summary>
    private FontFamily FindFamily(string name)
    {
        FontFamily fontFamily = null;
        foreach (FontFamily item in fontCollection.Families)
        {
            if (UtilityHelpers.AreEqual(item.Name, name))
            {
                fontFamily = item;
            }
        }
        if (fontFamily == null && name.Length > 31)
        {
            foreach (FontFamily item2 in fontCollection.Families)
            {
                if (name.Contains(item2.Name))
                {
                    fontFamily = item2;
                }
            }
        }
        return fontFamily;
    }

    private void DeleteTempFiles()
    {
        // With no tracked files, cleanup counts as successful unless the session folder fails to
        // delete.
        if (tempFiles.Count == 0)
        {
            filesDeleted = true;
        }
        foreach (string item in tempFiles)
        {
            // Each file overwrites the flag, so it reflects only the last file tried.
            filesDeleted = TryDeleteFile(item);
        }
        if (sessionDirectory != null)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(sessionDirectory);
            if (directoryInfo.Exists)
            {
                try
                {
                    directoryInfo.Delete(recursive: true);
                }
                catch
                {
                    filesDeleted = false;
                }
            }
        }
        // Clearing the list means a later call only retries the session folder.
        tempFiles.Clear();
    }

    /// <summary>
    /// Tries up to three times. After each failure it forces a collection, asks GDI to drop the
    /// font resource and waits 100 ms, so it gives up after about 300 ms.
    /// </summary>
    private bool TryDeleteFile(string path)
    {
        int maxAttempts = 3;
        int attempt = 0;
        while (attempt < maxAttempts)
        {
            try
            {
                File.Delete(path);
                return true;
            }
            catch
            {
                GC.Collect();
                RemoveFontResourceEx(path, 16, IntPtr.Zero);
                Thread.Sleep(100);
                attempt++;
            }
        }
        return false;
    }

    private void PrepareDirectories()
    {
        ClearDirectory(FontCacheDirectory, createDirectory: true);
        ClearDirectory(SessionRootDirectory, createDirectory: false);
    }

    /// <summary>
    /// Files matching the decoded pattern lose their read-only flag and are deleted, and every
    /// subfolder is removed recursively. The first exception ends the pass and is swallowed, so the
    /// folder can be left partly cleared.
    /// </summary>
    private void ClearDirectory(string path, bool createDirectory)
    {
        try
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            if (!directoryInfo.Exists)
            {
                if (createDirectory)
                {
                    directoryInfo.Create();
                }
                return;
            }
            FileInfo[] files = directoryInfo.GetFiles(StringDecoder2.DecodeString(1581244339));
            for (int i = 0; i < files.Length; i++)
            {
                FileInfo file = files[i];
                file.IsReadOnly = false;
                file.Delete();
            }
            DirectoryInfo[] directories = directoryInfo.GetDirectories();
            for (int j = 0; j < directories.Length; j++)
            {
                directories[j].Delete(recursive: true);
            }
        }
        catch
        {
        }
    }

    private static string GetSourceKey(StreamSourceBase source)
    {
        FileStreamSource2 fileSource = source as FileStreamSource2;
        if (fileSource != null)
        {
            // Only the path is hashed, through Encoding.Default, so changing a file's contents at
            // the same path does not give a new key.
            return ToHexString(ComputeHash(Encoding.Default.GetBytes(fileSource.GetPath())));
        }
        ByteArrayStream byteSource = source as ByteArrayStream;
        if (byteSource != null)
        {
            return ToHexString(ComputeHash(byteSource.GetData()));
        }
        return null;
    }

    private static byte[] ComputeHash(byte[] data)
    {
        ByteSequenceHasher hasher = new ByteSequenceHasher();
        byte[] result = hasher.ComputeHash(data);
        return result;
    }

    public static string ToHexString(byte[] data)
    {
        // The capacity assumes two characters for each byte.
        StringBuilder stringBuilder = new StringBuilder(data.Length * 2);
        for (int i = 0; i < data.Length; i++)
        {
            stringBuilder.Append(data[i].ToString(StringDecoder2.DecodeString(1580695955)));
        }
        return stringBuilder.ToString();
    }
}
