/*
 * Constant node grouping a text label with a list of child constants; both are public fields, and
 * the list reference passed in is stored as is.
 */
using System.Collections.Generic;

internal sealed class NamedGroup : ConstantBase
{
	public string text;
	public List<ConstantBase> children;
	public NamedGroup(string text, System.Collections.Generic.List<ConstantBase> children)
	{
			this.text = text;
			this.children = children;
	}
}
