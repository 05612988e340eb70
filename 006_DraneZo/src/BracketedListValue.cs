/*
 * Holds a constant value node made of an item list and a bracketed flag, and renders it as text.
 * The text is a prefix from the string table, one of two markers picked by the flag, a separator,
 * the node's value text, and then the items joined by commas inside parentheses.
 */
using System.Text;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

internal sealed class BracketedListValue : ValueNode
{
	internal bool isBracketed;
	internal List<ISessionHost> items;

	internal BracketedListValue(ValueContext valueContext, bool bracketed, List<ISessionHost> list) : base(valueContext)
	{
		isBracketed = bracketed;
		items = list;
	}

	/// <summary>
	/// Returns true whatever the items contain.
	/// </summary>
	public override bool IsConstant()
	{
		return true;
	}

	public override string ToString()
	{
		var sb = new StringBuilder(StringTable.Get(391535532));
		sb.Append(isBracketed ? StringTable.Get(391548640) : StringTable.Get(391548669));
		sb.Append(StringTable.Get(390589914));
		sb.Append(this.GetValueText()).Append('(');
		sb.Append(string.Join(", ", items));
		sb.Append(')');
		return sb.ToString();
	}
}
