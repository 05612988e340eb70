/*
 * Tree node that carries a list of graphics items plus a header flag. It always reports having
 * children and builds a label for itself in ToString.
 */
using System.Collections.Generic;
using System.Text;

sealed class HeaderContentElement : NodeBase6
{
	internal HeaderContentElement(ILayoutNode2 owner, bool isHeader, List<IGraphicsState2> items) : base(owner)
	{
        this.IsHeader = isHeader;
		this.Items = items;
	}

	public override bool HasChildren()
	{
		return true;
	}
	public override string ToString()
	{
		var typeNameBuilder = new StringBuilder(StringDecoder2.GetString(1580727752));
		typeNameBuilder.Append(this.IsHeader ? StringDecoder2.GetString(1580673156) : StringDecoder2.GetString(1580673179));
		typeNameBuilder.Append(StringDecoder2.GetString(1579533716));
		typeNameBuilder.Append(base.GetIndex());
		typeNameBuilder.Append('(');
		// Appending the List<T> writes the list's own ToString result, which is its type name
		// rather than the items.
		typeNameBuilder.Append(this.Items);
		typeNameBuilder.Append(')');
		return typeNameBuilder.ToString();
	}
	internal bool IsHeader;
	internal List<IGraphicsState2> Items;
};
