/*
 * Flow node that reports whether it is empty, steps to the next and previous nodes, and copies
 * itself into an array or a list.
 */
using System.Collections.Generic;

namespace DraneZo
{
	internal interface IQueryNode : AnnotatedPage, IFlowNode, PdfObject, INodeContainer, IRuleCollection
	{
		bool IsEmpty();

		IQueryNode Next();

		IQueryNode Previous();

		IQueryNode[] ToArray();

		IList<IQueryNode> ToList();
	}
}
