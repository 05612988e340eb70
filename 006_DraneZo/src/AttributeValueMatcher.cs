/// <summary>
/// Matches an emit context whose scope node has the named attribute with exactly the given value;
/// other node kinds and a missing attribute never match.
/// </summary>
internal sealed class AttributeValueMatcher : Filter<EmitContext>
{
	public AttributeValueMatcher(string attributeName, string attributeValue)
	{
		this.attributeName = attributeName;
		this.attributeValue = attributeValue;
	}

	public override bool Matches(EmitContext context)
	{
		if (context.GetScope().NodeType == 1)
		{
			string text = ((Element6)context.GetScope()).fgra(this.attributeName);
			if (text == null)
			{
				return false;
			}
			// The comparison is ordinal and case-sensitive.
			return text.Equals(this.attributeValue);
		}
		else
		{
			return false;
		}
	}

	private readonly string attributeName;

	private readonly string attributeValue;
}
