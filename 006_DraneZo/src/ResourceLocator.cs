/*
 * Opens files relative to a fixed root directory and lists filter files under it. Open returns an
 * ArchiveEntry pairing the stream, or null, with the last path tried. Split lists every file whose
 * name starts with the pattern and ends in .flt, searching the root or a subfolder of it.
 */
using System;
using System.IO;

internal class ResourceLocator : IStreamOpener, System.IDisposable, ISplitter
{
	string _rootPath;
	public ResourceLocator(string path)
	{
		_rootPath = path;
	}
	public ArchiveEntry Open(string name, bool reset = false)
	{
		string r;
		return new ArchiveEntry(OpenStream(_rootPath, name, out r, reset), r);
	}
	public string[] Split(string pattern, string curDir = null)
	{
		// A forward-slashed curDir such as "/a/b" becomes "a\b" before it is joined to the root.
		string dir = System.String.IsNullOrEmpty(curDir) ? _rootPath : System.IO.Path.Combine(_rootPath, curDir.Replace('/', '\\').TrimStart('\\'));
		return System.IO.Directory.GetFiles(dir, System.String.Format("{0}*.flt", pattern), System.IO.SearchOption.AllDirectories);
	}
	public virtual void Dispose()
	{
	}
	/// <summary>
	/// A missing file is searched for depth-first through subfolders, but only when
	/// searchInSubFolders is set and fname has no directory part. Any error other than not-found
	/// returns null at once.
	/// </summary>
	private System.IO.Stream OpenStream(string pth, string fname, out string testfile, bool searchInSubFolders)
	{
		System.IO.Stream stm;
		testfile = System.IO.Path.Combine(pth, fname);
		try
		{
			stm = System.IO.File.OpenRead(testfile);
			return stm;
		}
		catch (System.IO.FileNotFoundException)
		{
		}
		catch (System.Exception)
		{
			stm = null;
			return stm;
		}
		if (!String.IsNullOrEmpty(System.IO.Path.GetDirectoryName(fname)) || !searchInSubFolders)
			return null;
		foreach (string d in System.IO.Directory.GetDirectories(pth))
		{
			System.IO.Stream f = OpenStream(d, fname, out testfile, searchInSubFolders);
			if (f != null)
				return f;
		}
		return null;
	}
}
