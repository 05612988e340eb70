/*
 * Extends ArrayOperand and enumerates IPdfObject items, adding accessors for elements and
 * attributes.
 */
using System.Collections.Generic;

internal interface IElementCollection : ArrayOperand, IPdfObject, IEnumerable<IPdfObject>, INodeInfo
{
	IContentNode GetElements();

	yva GetAttributes();
}
