/*
 * A text operator that moves to the next line and then shows one string operand. SetOperators
 * reads that operand from a parsed list. ExecuteCore shifts the position before rendering the
 * fragment. Each use resolves the stored key through NodeConversion.ToFieldTarget against the
 * renderer content, the handler or the font host, depending on the caller. Chain builds a fresh
 * operator for another key.
 */
using System.Collections.Generic;
using System.Text;

internal sealed partial class NextLineShowTextOperator : TextRendererBase, IChainable
{
	private SignatureKey textValue;

	public NextLineShowTextOperator(SignatureKey key)
		: this()
	{
		SetValue(key);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public SignatureKey GetValue()
	{
		return textValue;
	}

	private void SetValue(SignatureKey key)
	{
		textValue = key;
	}

	public IChainable Chain(SignatureKey key)
	{
		return new NextLineShowTextOperator(key);
	}

	public override void SetOperators(IList<PdfValue> operands)
	{
		// Anything other than exactly one string operand disables the operator and leaves the
		// stored value unchanged.
		if (operands.Count != 1)
		{
			enabled = false;
		}
		else if (operands[0].Kind != ValueKind.String)
		{
			enabled = false;
		}
		else
		{
			SignatureKey key = operands[0].GetReference();
			SetValue(key);
		}
	}

	protected override void WriteOperands(IByteWriter writer)
	{
		WriteObject(writer, GetValue());
	}

	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		// The shift has to come first so that the fragment is drawn at the moved position.
		ShiftByAscent(renderer);
		RenderTextFragment(renderer, NodeConversion.ToFieldTarget(GetValue(), renderer.GetContent()), 0);
	}

	public override DraneZo.Operator GetOperator(int index)
	{
		return new DraneZo.Operators.MoveToNextLineShowText(index, this);
	}

	public override void AppendTo(StringBuilder builder)
	{
		SignatureKey obj = GetValue();
		// Writes the operand before the operator name, following the postfix order of content
		// streams.
		builder.Append(OperatorBase.FormatName(NodeConversion.ToFieldTarget(obj, GetHandler()))).Append(' ');
		builder.Append(GetName());
	}

	public override void RenderElement(PageRenderer2 renderer, IFontHost fontHost)
	{
		RenderElement(renderer, fontHost, NodeConversion.ToFieldTarget(GetValue(), fontHost));
	}
}
