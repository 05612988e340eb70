/// <summary>
/// Non-element nodes continue. Elements are skipped when the skip flag is set or they have no
/// children. Otherwise an element is skipped only when its first child is text matching the
/// pattern.
/// </summary>
internal sealed class ValidatorRule : NodeRemovalVisitor
{
	private bool skipValidation;

	internal bool GetSkipValidation()
	{
		return skipValidation;
	}

	internal void SetSkipValidation(bool value)
	{
		skipValidation = value;
	}

	public override FilterResult Resolve(Node4 rule)
	{
		ElementNode2 element = rule as ElementNode2;
		if (element == null)
		{
			return FilterResult.Continue;
		}
		if (GetSkipValidation() || Node4.NodeAccess.GetChildNodeList(element).Length == 0)
		{
			return FilterResult.Skip;
		}
		TextNode5 textNode = element.FirstChild as TextNode5;
		if (textNode == null)
		{
			return FilterResult.Continue;
		}
		// Matches finds the pattern anywhere in the text; for example, "x12AB3" matches because it
		// has digits, uppercase letters, then a digit.
		if (System.Text.RegularExpressions.Regex.Matches(textNode.NodeValue, "[0-9]+[A-Z]+\\w*[0-9]+").Count > 0)
		{
			return FilterResult.Skip;
		}
		return FilterResult.Continue;
	}
}
