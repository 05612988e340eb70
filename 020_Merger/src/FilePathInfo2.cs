/*
 * Holds an output path split into folder, file name and a text part cut from that name. It starts
 * from a default folder, name and suffix, and FormatPath builds per-page paths from these parts
 * through FileName.BuildPath.
 */
using System;

internal sealed class FilePathInfo2
{
	private string _fullPath;
	private string _folder;
	private string _fileName;
	private string _suffix;

	public FilePathInfo2()
	{
		SetFolder(PathHelper2.GetDefaultFilePath());
		SetFileName(ResourceStrings.GetString(-1934673378));
		SetSuffix(ResourceStrings.GetString(-1934673368));
	}

	public FilePathInfo2(string filePath) 
		: this()
	{
		ParsePath(filePath);
	}

	internal string GetFolder()
	{
		return _folder;
	}

	internal void SetFolder(string value)
	{
		_folder = value;
	}

	internal string GetFileName()
	{
		return _fileName;
	}

	internal void SetFileName(string value)
	{
		_fileName = value;
	}

	internal string GetSuffix()
	{
		return _suffix;
	}

	internal void SetSuffix(string value)
	{
		_suffix = value;
	}

	public string GetFullPath()
	{
		return _fullPath;
	}

	public void SetFullPath(string value)
	{
		// Reparses when no path is stored yet or when the new value differs; setting the same
		// value again changes nothing.
		if (string.IsNullOrEmpty(_fullPath) || _fullPath != value)
		{
			ParsePath(value);
		}
	}

	private void ParsePath(string objFile)
	{
		_fullPath = objFile;
		string folder = FileName.GetDirectory(objFile);
		// An empty folder or name leaves the earlier value in place, so the constructor defaults
		// survive; an empty name also leaves the suffix untouched.
		if (!string.IsNullOrEmpty(folder))
		{
			SetFolder(folder);
		}

		string fileName = FileName.GetName(objFile);
		if (!string.IsNullOrEmpty(fileName))
		{
			SetFileName(fileName);
			int num = fileName.IndexOf(ResourceStrings.GetString(-1934672934));
			if (num > 0)
			{
				// Keeps all the text before the match. A match at 5 keeps 5
				// characters, and a match at 0 gives an empty suffix.
				SetSuffix(fileName.Substring(0, num));
			}
			else
			{
				SetSuffix(string.Empty);
			}
		}
	}

	public string FormatPath(int pageNumber, string sizeString)
	{
		return FileName.BuildPath(GetFolder(), GetFileName(), pageNumber, GetSuffix(), sizeString);
	}
}
