/*
 * Tree navigation contract: parent, sibling, first and last child, owner document, and a list of
 * children.
 */
using System.Collections.Generic;

namespace DraneZo
{
	internal interface INode2
	{
		PdfObject GetParent();

		INode2 GetSibling();

		IFlowNode GetFirstChild();

		IDocumentNode3 GetOwnerDocument();

		List<INode2> GetChildren();

		IFlowNode GetLastChild();
	}
}
