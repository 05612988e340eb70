using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal abstract class TokenSetBase :
IPropertyBag
{
	private long _mcid;
	protected ILogSink2 Listener;
	private System.Collections.Generic.List<char> _supportedHyphens;
	public abstract string GetText();
	public abstract char ReplaceHyphen(char hyphen);
	public abstract bool UsesHyphen(char orign);
	public abstract string GetTitle();
	public abstract string GetAuthor();
	public abstract System.Collections.Generic.List<string> GetKeywords();
	public abstract string GetCreator();
	public abstract CharFilter GetSettings();
	public abstract int GetHeight(int big);
	public abstract int GetMarginLeft(int big);
	public abstract int GetMarginBottom(int big);
	public abstract int GetPageIndex(int big);
	public abstract int GetMarginRight(int big);
	public abstract int GetMarginTop(int big);
	public abstract int GetCellValue(int big, int value);
	public abstract int[] GetIndexes();
	public abstract bool IsEmbeded();
	public abstract System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetKerningDictionary();
	public static char HYPHEN_AS_CHAR = '#';
	/// <summary>
	/// Counts recorded matches, so HasMatches is true after the first call.
	/// </summary>
	protected void RecordMatch()
	{
		_mcid += 1;
	}
	public bool HasMatches()
	{
		return _mcid > 0;
	}
	public bool ShouldSkip()
	{
		return false;
	}
	/// <summary>
	/// Width always equals the height for the same argument, and subclasses cannot override this.
	/// </summary>
	public int GetWidth(int big)
	{
		return GetHeight(big);
	}
	public void SetListener(ILogSink2 callback)
	{
		Listener = callback;
	}
	/// <summary>
	/// The list is created on first use and keeps at most eight distinct characters. Duplicates and
	/// characters past eight are dropped without notifying the listener.
	/// </summary>
	protected void AddChar(char hyphen)
	{
		if (_supportedHyphens == null) 
		{
		_supportedHyphens = new System.Collections.Generic.List<char>();
		}
		if (_supportedHyphens.Count
				< 8 
			&& !_supportedHyphens.Contains(hyphen)) 
		{
		_supportedHyphens.Add(hyphen);
		if (Listener != null) 
		{
		Listener.LogChar(this,hyphen
		, GetTitle());
		}
		}
	}
	/// <summary>
	/// Shows only the author in braces, so a null author gives "{}".
	/// </summary>
	public override string ToString()
	{
		System.Text.StringBuilder builder 
			= new System.Text.StringBuilder();
		builder.Append('{');
		builder.Append(GetAuthor());
		builder.Append('}');
		return builder.ToString();
	}
}
