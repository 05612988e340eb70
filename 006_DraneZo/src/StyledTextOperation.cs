/*
 * Holds a text state, an operator formula, an end state and an isRelative flag, all fixed at
 * construction through Create, which defaults the flag to false. WriteChildren emits the three
 * parts, visitors are dispatched to VisitNote, and FormatText renders the operator's source with
 * the operator's own settings.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class StyledTextOperation : RenderProcessorBase
{
	private readonly ValueRenderer endState;

	private readonly FormulaNode textOperator;

	private readonly bool isRelative;

	private readonly ValueRenderer textState;

	private StyledTextOperation(Exporter exporter, ValueRenderer textState, FormulaNode operator2, ValueRenderer endState, bool isRelative)
		: base(exporter)
	{
		this.textState = textState;
		textOperator = operator2;
		this.endState = endState;
		this.isRelative = isRelative;
	}

	[SpecialName]
	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580266144);
	}

	internal static StyledTextOperation Create(Exporter exporter, ValueRenderer textState, FormulaNode operator2, ValueRenderer endState)
	{
		return Create(exporter, textState, operator2, endState, isRelative: false);
	}

	internal static StyledTextOperation Create(Exporter exporter, ValueRenderer textState, FormulaNode operator2, ValueRenderer endState, bool isRelative)
	{
		return new StyledTextOperation(exporter, textState, operator2, endState, isRelative);
	}

	public override void __n8434553e4cedd6c23429b2a2(NodeVisitor7 visitor)
	{
		visitor.VisitNote(this);
	}

	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		// Children are written in a fixed order: text state, then operator, then end state.
		textState.__na0468dedb8280cfd70f362e5(writer);
		textOperator.__na0468dedb8280cfd70f362e5(writer);
		endState.__na0468dedb8280cfd70f362e5(writer);
	}

	public string FormatText()
	{
		// The text comes from the operator alone; textState and endState play no part.
		return textOperator.GetSource().GetText(textOperator.GetSettings());
	}

	public bool IsRelative()
	{
		return isRelative;
	}
}
