/*
 * Holds a declaration block's component values in a list handed out by reference, plus an optional
 * header chain.
 */
using System.Collections.Generic;

internal sealed class DeclarationBlock2 : CssNode
{
	ValueChain header;

	readonly List<ComponentValue> components = new List<ComponentValue>();
	public System.Collections.Generic.List<ComponentValue> GetComponents()
	{
		return components;
	}

	public ValueChain GetHeader()
	{
		return header;
	}

	public void SetHeader(ValueChain value)
	{
		// A header must start with an opening curly bracket token; null clears it.
		if (value != null && value.Start().GetKind() != CssTokenKind.OpeningCurlyBracketToken)
			throw new System.ArgumentException(StringResolver.Resolve(-1069034612));
		header = value;
	}
}
