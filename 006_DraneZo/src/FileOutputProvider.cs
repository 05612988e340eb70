/*
 * Builds file names from a directory, a name and an extension and creates those files. A non-null
 * prefix replaces the caller's name in both methods, and the paged variant also puts the page
 * index into the name. Both open methods call File.Create, so an existing file is truncated and a
 * writable stream is returned. WriteStream only disposes the stream it is given.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class FileOutputProvider : ContentSource2, IDisposable
{
	private string directory;

	private string prefix;

	public FileOutputProvider(string a, string b)
	{
		SetDirectory(a);
		SetPrefix(b);
	}

	public string GetDirectory()
	{
		return directory;
	}

	public void SetDirectory(string value)
	{
		directory = value;
	}

	public string GetPrefix()
	{
		return prefix;
	}

	public void SetPrefix(string value)
	{
		prefix = value;
	}

	/// <summary>
	/// The prefix, when set, wins over name. The formatted file name is combined with the
	/// directory.
	/// </summary>
	public Stream OpenRead(string name, string extension)
	{
		string text = GetPrefix();
		if (text == null)
		{
			text = name;
		}
		name = text;
		string fileName = string.Format(StringDecoder2.GetString(1580699451), name, extension);
		return File.Create(Path.Combine(GetDirectory(), fileName));
	}

	/// <summary>
	/// Like OpenRead, with pageIndex placed in the formatted name so each page gets its own file.
	/// </summary>
	public Stream OpenReadBuffered(string name, string extension, int pageIndex)
	{
		string text = GetPrefix();
		if (text == null)
		{
			text = name;
		}
		name = text;
		string fileName = string.Format(StringDecoder2.GetString(1580366150), name, pageIndex, extension);
		return File.Create(Path.Combine(GetDirectory(), fileName));
	}

	/// <summary>
	/// Disposes the stream it is given and writes nothing; a null stream is ignored.
	/// </summary>
	public void WriteStream(Stream stream)
	{
		if (stream != null)
		{
			stream.Dispose();
		}
	}

	public void Dispose()
	{
	}
}
