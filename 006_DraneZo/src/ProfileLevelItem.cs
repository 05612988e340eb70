using System.Text;

/// <summary>
/// Stores a profile level and builds a color transform from the item's bytes when the level is high
/// enough.
/// </summary>
internal sealed class ProfileLevelItem : NumberFormatterBase
{
	/// <summary>
	/// -1 means no level has been parsed, and Accept then does nothing.
	/// </summary>
	private int level = -1;

	public override string GetKey()
	{
		return StringDecoder2.GetString(1581198397);
	}

	public int GetValue()
	{
		return level;
	}

	public void SetValue(int value)
	{
		level = value;
	}

	/// <summary>
	/// Drops the first two characters and the last one before parsing, e.g. "ab12)" gives
	/// Substring(2, 2) = "12". Non-numeric text throws FormatException.
	/// </summary>
	public override int __nffe9dc188f2578eaab895e81(string attrString)
	{
		level = int.Parse(attrString.Substring(2, attrString.Length - 1 - 2));
		return level;
	}

	/// <summary>
	/// Only levels of 6 and above parse the bytes from GetBytes into a ColorState2 and set it as
	/// the context transform.
	/// </summary>
	public override void Accept(IGraphicsContext3 ctx)
	{
		if (level >= 6)
		{
			ColorState2 val = ProfileParser.Parse(GetBytes());
			ctx.SetTransform(val);
		}
	}

	/// <summary>
	/// Puts the decimal level into the decoded template's placeholder, after DefaultLabel.
	/// </summary>
	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(NumberFormatterBase.DefaultLabel);
		string format = StringDecoder2.GetString(1581198391);
		string placeholder = StringDecoder2.GetString(1580711850);
		stringBuilder.Append(format.Replace(placeholder, level.ToString()));
		return stringBuilder.ToString();
	}
}
