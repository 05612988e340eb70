/*
 * Supplies whatever font data FolderFontLoader returns for FolderPath, reading the folder again on
 * each request because nothing is cached.
 */
using DraneZo.Text;
using System;
using System.Xml.Serialization;

namespace DraneZo.Text;

public sealed class FolderFontSource : FontSource
{
	private string _folderPath;

	public string FolderPath
	{
		get
		{
			return this._folderPath;
		}
		set
		{
			this._folderPath = value;
		}
	}

	public FolderFontSource(string folderPath)
	{
		_folderPath = folderPath;
	}

	internal override FontData[] LoadFontData()
	{
		FontData[] result = null;
		try
		{
			FontData[] byteFiles = new FolderFontLoader(FolderPath).LoadFontData();
			return byteFiles;
		}
		catch (Exception)
		{
			// Any failure while loading returns an empty array instead of throwing, so callers
			// treat the folder as holding no fonts.
			FontData[] byteFiles = new FontData[0];
			result = byteFiles;
		}
		return result;
	}

	public override bool Equals(object obj)
	{
		if (!(obj is FolderFontSource))
		{
			return base.Equals(obj);
		}
		return ((FolderFontSource)obj).FolderPath == FolderPath;
	}
}
