/*
 * A formula node marked as a directive, with its own node name, a factory that forwards its three
 * arguments, and a visitor hook.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Directive)]
internal sealed partial class VisitableElement : FormulaNode
{
	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580254329);
	}

	internal static VisitableElement Create19(Exporter exporter, TextBuffer buffer, IndexRange range)
	{
		return new VisitableElement(exporter, buffer, range);
	}

	/// <summary>
	/// Double dispatch: the visitor receives this node through its directive-specific method.
	/// </summary>
	public override void __n8434553e4cedd6c23429b2a2(NodeVisitor7 visitor)
	{
		visitor.VisitDirective(this);
	}
}
