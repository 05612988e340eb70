/*
 * Supplies font data from one file, read as TTF on first request and cached until FilePath is set
 * again.
 */
using DraneZo.Text;
using System;
using System.Xml.Serialization;

namespace DraneZo.Text;

public sealed class FileFontSource : FontSource
{
	private string _filePath;

	private FontData[] _fontData;

	public string FilePath
	{
		get
		{
			return this._filePath;
		}
		set
		{
			this._filePath = value;
			// Dropping the cache makes the next LoadFontData call read the new path.
			this._fontData = null;
		}
	}

	public FileFontSource(string filePath)
	{
		_filePath = filePath;
	}

	internal override FontData[] LoadFontData()
	{
		FontData[] result = null;
		try
		{
			if (_fontData == null)
			{
				FontData[] nextSources = new FontData[1] { FontData.FromFile(FilePath, FontFormat.TTF) };
				_fontData = nextSources;
			}
			FontData[] nextSources2 = _fontData;
			return nextSources2;
		}
		catch (Exception)
		{
			// On any load failure the cache stays null and an empty array is returned, so a later
			// call tries the file again.
			FontData[] byteFiles = new FontData[0];
			result = byteFiles;
		}
		return result;
	}

	public override bool Equals(object obj)
	{
		if (!(obj is FileFontSource))
		{
			return base.Equals(obj);
		}
		return ((FileFontSource)obj).FilePath == FilePath;
	}
}
