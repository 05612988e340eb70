/*
 * Describes a file path split into directory, file name and extension, with a visibility flag.
 * When enumerated, it yields a hidden companion entry and then itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class SourceFile : IEnumerable<SourceFile>, IEnumerable
{
	/// <summary>
	/// Assigned last in the constructor, so if a Path call throws, it keeps its default of false.
	/// </summary>
	private bool visible;

	private readonly string fullPath = string.Empty;

	private readonly string fileName = string.Empty;

	private readonly string directory = string.Empty;

	private readonly string extension = string.Empty;

	internal SourceFile(string path, bool isVisible = true)
	{
		try
		{
			fullPath = path;
			// A null or empty path gives empty parts instead of calling Path; if Path throws, the
			// error is swallowed and the later fields stay empty.
			directory = (string.IsNullOrEmpty(fullPath) ? string.Empty : Path.GetDirectoryName(fullPath));
			fileName = (string.IsNullOrEmpty(fullPath) ? string.Empty : Path.GetFileName(fullPath));
			extension = (string.IsNullOrEmpty(fullPath) ? string.Empty : Path.GetExtension(fullPath));
			visible = isVisible;
		}
		catch (Exception)
		{
		}
	}

	internal string GetFullPath()
	{
		return fullPath;
	}

	internal string GetDirectory()
	{
		return directory;
	}

	internal string GetFileName()
	{
		return fileName;
	}

	internal string GetExtension()
	{
		return extension;
	}

	internal bool IsVisible()
	{
		return visible;
	}

	public IEnumerator<SourceFile> GetEnumerator()
	{
		List<SourceFile> list = new List<SourceFile>();
		// The companion path is built from the full path with a looked-up format. It is added
		// first and marked hidden, unless the extension matches the looked-up value.
		if (extension != StringTable5.Lookup(-845114940))
		{
			SourceFile companion = new SourceFile(string.Format(StringTable5.Lookup(-843656212), fullPath));
			companion.visible = false;
			list.Add(companion);
		}
		list.Add(this);
		return list.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
