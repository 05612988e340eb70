/*
 * Defines an abstract container node that writes its children as three parts: the leading
 * renderer, then a middle target, then the trailing renderer. The middle part is the formula
 * passed to the constructor unless a subclass overrides GetSecondaryTarget. Subclasses also supply
 * element creation.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Container)]
internal abstract class RenderTargetBase : VisitableNode2
{
	private readonly ValueRenderer trailingRenderer;
	private readonly ValueRenderer leadingRenderer;
	private readonly FormulaNode formula;
	public abstract Node2 CreateElementNode();
	public abstract T CreateElement<T>(string[] names) where T : Node2;
	protected RenderTargetBase(Exporter exporter, ValueRenderer leading, FormulaNode formulaNode, ValueRenderer trailing) : base(exporter)
	{
		this.leadingRenderer = leading;
		this.formula = formulaNode;
		this.trailingRenderer = trailing;
	}

	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580268943);
	}

	/// <summary>
	/// The order is fixed, so an override of GetSecondaryTarget replaces only the middle output.
	/// </summary>
	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		this.leadingRenderer.__na0468dedb8280cfd70f362e5(writer);
		this.GetSecondaryTarget().__na0468dedb8280cfd70f362e5(writer);
		this.trailingRenderer.__na0468dedb8280cfd70f362e5(writer);
	}

	protected virtual FormulaNode GetSecondaryTarget()
	{
		return this.formula;
	}
}
