/*
 * Holds one text direction value and reports it as a single "textDirection" name/value pair, with
 * no rules. Each enum member carries its short token in a Description attribute.
 */
using System.ComponentModel;

/// <summary>Represents a property that describes the direction that text flows.</summary>
internal sealed class TextDirectionStyle : IStyleCatalog
{
	internal TextDirectionStyle(TextDirectionStyle.WtextDirectionValue value)
	{
		this.direction = value;
	}

	public TextDirectionStyle.WtextDirectionValue GetDirection()
	{
		return this.direction;
	}

	public void SetDirection(TextDirectionStyle.WtextDirectionValue value)
	{
		this.direction = value;
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[]
		{
			NameValuePair2.FromEnum<TextDirectionStyle.WtextDirectionValue>("textDirection", this.direction)
		};
	}

	public ChildNode2[] GetRules()
	{
		// Returns a new empty array on each call.
		return new ChildNode2[0];
	}

	private TextDirectionStyle.WtextDirectionValue direction;

	/// <summary>Enumerates the values of TextDirection property.</summary>
	internal enum WtextDirectionValue
	{
		[Description("lrTb")]
		LeftToRightTopToBottom,
		[Description("tbRl")]
		TopToBottomRightToLeft,
		[Description("btLr")]
		BottomToTopLeftToRight,
		[Description("lrTbV")]
		LeftToRightTopToBottomVertical,
		[Description("tbRlV")]
		TopToBottomRightToLeftVertical,
		[Description("null value")]
		NullValue
	}
}
