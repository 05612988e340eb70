/*
 * Folder keys and named entries feed a cached FontSourceSet: SetKeys and AddEntry drop the cached
 * set and the metrics under syncRoot, and GetFontSource rebuilds the set on the next call. The
 * build copies the keys and recursive flag under the lock, collects files per folder, and puts the
 * named entries ahead of one file source per distinct path.
 */
using Aspose.Cells;
using System;
using System.Collections;

/// <summary>
/// Font folder list plus named entries; the font source built from them is cached and rebuilt
/// lazily after the folders or the entries change.
/// </summary>
internal sealed class LocaleDictionary : FontProvider
{
    private string title;
    private string[] keys;
    private bool recursive;
    private FontMetrics fontMetrics;
    private FontSourceSet fontSource;
    private readonly ArrayList entries = new ArrayList();
    private readonly object syncRoot = new object();
    private static readonly LocaleDictionary shared = new LocaleDictionary();

    /// <summary>
    /// Exceptions from Reset are swallowed, so construction never fails.
    /// </summary>
    public LocaleDictionary()
    {
      try
      {
        this.Reset();
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Copies the keys (as a clone) and the title; entries are not copied and recursive is always
    /// set true.
    /// </summary>
    public LocaleDictionary(LocaleDictionary c)
      : this()
    {
      this.SetKeys(c.GetKeys(), true);
      this.title = c.title;
    }

    public string Title() => this.title;

    public void SetTitle(string c) => this.title = c;

    [BoolFlag(false)]
    public ArrayList CreateList() => PlatformProbe.GetSearchPaths();

    public void SetKey(string c) => this.SetKeys(new string[1]{ c }, false);

    public void SetKeys(string[] c, bool e)
    {
      if (c == null)
        throw new ArgumentNullException(StringTable.GetString(-301301479));
      lock (this.syncRoot)
      {
        this.keys = c;
        this.recursive = e;
        this.fontSource = (FontSourceSet) null;
        this.fontMetrics = (FontMetrics) null;
      }
    }

    /// <summary>
    /// Callers get a copy, so the keys can change only through SetKeys, which also drops the cache.
    /// </summary>
    public string[] GetKeys()
    {
      return (string[]) this.keys.Clone();
    }

    public void Reset()
    {
      this.SetKeys(new string[0], true);
      this.entries.Clear();
      this.title = StringTable.GetString(-301431080);
    }

    /// <summary>
    /// Keys are stored lower-cased and an existing key, matched case-insensitively, is left alone:
    /// adding "Arial" after "arial" keeps the first value.
    /// </summary>
    public void AddEntry(string c, string e)
    {
      lock (this.syncRoot)
      {
        if (this.FindEntry(c) != null)
          return;
        FontEntry entry = new FontEntry();
        entry.SetValue(e);
        entry.SetKey(c.ToLower());
        this.entries.Add((object) entry);
        this.fontSource = (FontSourceSet) null;
        this.fontMetrics = (FontMetrics) null;
      }
    }

    public FontEntry FindEntry(string c)
    {
      c = c.ToLower();
      foreach (FontEntry item in this.entries)
      {
        if (item.GetKey() == c)
          return item;
      }
      return (FontEntry) null;
    }

    /// <summary>
    /// The outer check skips the lock once a set is cached; the inner one stops two threads that
    /// both saw null from building it twice.
    /// </summary>
    protected override FontSourceSet GetFontSource()
    {
      if (this.fontSource == null)
      {
        lock (this.syncRoot)
        {
          if (this.fontSource == null)
            this.fontSource = this.BuildFontSource();
        }
      }
      return this.fontSource;
    }

    [BoolFlag(false)]
    private FontSourceSet BuildFontSource()
    {
      string[] folders;
      bool includeSubfolders;
      lock (this.syncRoot)
      {
        folders = this.GetKeys();
        includeSubfolders = this.recursive;
      }
      IDictionary dictionary = (IDictionary) new System.Collections.Generic.Dictionary<string, string>();
      ArrayList files = PlatformProbe.GetSearchPaths();
      foreach (string folder in folders)
      {
        if (BinaryHelpers.HasText(folder))
        {
          PlatformProbe.CollectFiles(folder, includeSubfolders, files);
          // Every path in files is copied in after each folder; keying by path keeps each one only
          // once.
          foreach (string file in files)
            dictionary[(object) file] = (object) file;
          // On Windows, reaching the install root adds registry paths and skips the remaining
          // folders.
          if (PlatformProbe.IsWindows() && PlatformProbe.GetInstallRoot() == folder)
          {
            PlatformProbe.CollectRegistryPaths(dictionary);
            break;
          }
        }
      }
      // Named entries fill the front of the array, then file sources follow in the dictionary's
      // key order.
      ContentBase[] sources = new ContentBase[this.entries.Count + dictionary.Count];
      int index = 0;
      foreach (FontEntry entry in this.entries)
      {
        sources[index] = (ContentBase) entry;
        ++index;
      }
      foreach (string key in dictionary.Keys)
      {
        sources[index] = (ContentBase) new FileFontSource(key);
        ++index;
      }
      return new FontSourceSet(sources);
    }

    public static LocaleDictionary Shared() => LocaleDictionary.shared;

    public ArrayList GetEntries() => this.entries;
}
