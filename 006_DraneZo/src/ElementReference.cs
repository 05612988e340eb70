/*
 * Tree node whose children Validate restricts to ComScriptObject nodes or HandlerAdapter nodes
 * wrapping a CountedValueNode; the getters read the count or text of the first child.
 */
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Inline)]
sealed partial class ElementReference : ParentChainChecker
{
	[System.Runtime.CompilerServices.SpecialName]
	internal override string Label()
	{
		return StringDecoder2.GetString(1580267732);
	}

	internal static ElementReference Create(Exporter exporter)
	{
		return new ElementReference(exporter);
	}

	public override void AcceptVisitor(NodeVisitor7 visitor)
	{
		visitor.VisitFormField(this);
	}

	protected override void Validate(TreeNode18 child)
	{
		if (child is ComScriptObject)
		{
			return;
		}
		HandlerAdapter adapter = child as HandlerAdapter;
		if (adapter == null)
		{
			throw ExportException.FromValue(child);
		}
		TreeNode18 handler = adapter.GetHandler();
		if (!(handler is CountedValueNode))
		{
			throw ExportException.FromValue(child);
		}
	}

	public int GetFirstCount()
	{
		TreeNode18 first = System.Linq.Enumerable.FirstOrDefault<TreeNode18>(GetChildren());
		if (first == null)
		{
			return 0;
		}
		return ((CountedValueNode)((HandlerAdapter)first).GetHandler()).GetNumericValue();
	}

	public string GetFirstText()
	{
		TreeNode18 first = System.Linq.Enumerable.FirstOrDefault<TreeNode18>(GetChildren());
		if (first == null)
		{
			return string.Empty;
		}
		return ((CountedValueNode)((HandlerAdapter)first).GetHandler()).GetText();
	}
}
