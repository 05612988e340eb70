using System.Collections.Generic;

namespace DraneZo;

/// <summary>
/// Collects TeX save settings. The TeX format is fixed by the constructor, font encodings are
/// gathered into a lazily created list, and the page count and last output name are written
/// internally.
/// </summary>
public class TeXSaveOptions : UnifiedSaveOptions
{
	private string outDirectoryPath;
	private IList<string> fontEncodings;
	private int pagesCount;
	private string lastOutputName;

	public TeXSaveOptions()
	{
		hjck = SaveFormat.TeX;
	}

	public string OutDirectoryPath
	{
		get
		{
			return outDirectoryPath;
		}
		set
		{
			outDirectoryPath = value;
		}
	}

	internal IList<string> GetFontEncs()
	{
		return fontEncodings;
	}

	/// <summary>
	/// Null or empty input is ignored. The first call copies the array as given, duplicates
	/// included; later calls add only entries not yet present. For example, ("a","a") then
	/// ("a","b") gives [a, a, b].
	/// </summary>
	public void AddFontEncs(params string[] fontEncs)
	{
		if (fontEncs == null || fontEncs.Length == 0)
		{
			return;
		}
		if (fontEncodings == null)
		{
			fontEncodings = new List<string>(fontEncs);
			return;
		}

		foreach (string ss in fontEncs)
		{
			if (!fontEncodings.Contains(ss))
			{
				fontEncodings.Add(ss);
			}
		}
	}

	public void ClearFontEncs()
	{
		// Clearing keeps the list non-null, so GetFontEncs then returns an empty list rather than
		// null.
		if (fontEncodings != null)
		{
			fontEncodings.Clear();
		}
	}

	public int PagesCount
	{
		get
		{
			return pagesCount;
		}
	}

	internal void SetPagesCount(int count)
	{
		pagesCount = count;
	}

	internal string GetLastOutputName()
	{
		return lastOutputName;
	}

	internal void SetLastOutputName(string name)
	{
		lastOutputName = name;
	}

}
