/*
 * Style entry for text alignment. It reports one named sheet holding the current alignment value
 * and no rules. The alignment starts as NullValue and is not changed in the code here.
 */
using System.ComponentModel;

internal sealed class TextAlignmentAttribute : IStyleCatalog
{
	internal enum WtextAlignmentValue
	{
		/// <summary>
		/// Each value's Description text gives its style-keyword form.
		/// </summary>
		[Description("top")]
		Top,
		[Description("center")]
		Center,
		[Description("baseline")]
		Baseline,
		[Description("bottom")]
		Bottom,
		[Description("auto")]
		Auto,
		[Description("null value")]
		NullValue
	}

	private TextAlignmentAttribute.WtextAlignmentValue alignment = TextAlignmentAttribute.WtextAlignmentValue.NullValue;

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[]
		{
			NameValuePair2.Create<TextAlignmentAttribute.WtextAlignmentValue>(StringTable5.Lookup(-844727135), this.alignment)
		};
	}

	public ChildNode2[] GetRules()
	{
		// Returns a new empty array on each call.
		return new ChildNode2[0];
	}
}
