using System;

/// <summary>
/// Text element - must not change based on restructing
/// </summary>
internal sealed class NumberedToken2 : NumberFormatterBase
{
	/// <summary>
	/// Current mcid
	/// </summary>
	private int mcid = -1;

	/// <summary>
	/// Constructor
	/// </summary>
	public NumberedToken2()
	{
	}

	/// <summary>
	/// Gets the keyword
	/// </summary>
	/// <returns>Keyword</returns>
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581198551);
	}

	/// <summary>
	/// Gets the current mcid
	/// </summary>
	/// <returns>MCID</returns>
	public int GetIndex()
	{
		return mcid;
	}

	/// <summary>
	/// Sets the current mcid
	/// </summary>
	/// <param name="index">MCID for the page</param>
	public void SetIndex(int index)
	{
		mcid = index;
	}

	/// <summary>
	/// Processes the content string
	/// </summary>
	/// <param name="content">Content String</param>
	/// <returns>Parsed mcid</returns>
	public override int __nffe9dc188f2578eaab895e81(string content)
	{
		// The first two characters and the last one are dropped, and the rest must be an integer;
		// otherwise int.Parse throws and mcid keeps its earlier value.
		mcid = int.Parse(content.Substring(2, content.Length - 1 - 2));
		return mcid;
	}

	/// <summary>
	/// Accepts the visitor to create the content
	/// </summary>
	/// <param name="context">Visitor</param>
	public override void Accept(IGraphicsContext3 context)
	{
		ProfileParser.LoadTypedValue(GetBytes(), context.GetTransform());
	}

	/// <summary>
	/// To String method.
	/// </summary>
	/// <returns>String</returns>
	public override string ToString()
	{
		return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198569).Replace(StringDecoder2.GetString(1580711850), mcid.ToString());
	}
}
