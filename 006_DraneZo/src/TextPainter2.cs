/*
 * A text-showing operator that holds a SignatureKey reference. It gets the key from its
 * constructor or from a single parsed argument and writes it back as its only operand. When
 * executed or rendered, it resolves the key to a field target against the page content or the
 * given node. Chain builds a new painter around another key and leaves this one unchanged.
 */
using System.Collections.Generic;
using DraneZo.Operators;

internal sealed class TextPainter2 : TextRendererBase, IChainable
{
	private SignatureKey key;
	public TextPainter2(SignatureKey font_resource) : base(StringResources.StringResource62)
	{
		SetKey(font_resource);
	}
	public SignatureKey GetValue()
	{
		return key;
	}
	private void SetKey(SignatureKey font_resource)
	{
		key = font_resource;
	}
	public IChainable Chain(SignatureKey fonts)
	{
		return new TextPainter2(fonts);
	}
	public override void SetOperators(IList<PdfValue> arguments)
	{
		// Exactly one argument is accepted. Any other count clears enabled and leaves the key as
		// it was.
		if (arguments.Count == 1)
		{
			SetKey(arguments[0].GetReference());
			return;
		}

		enabled = false;
	}
	protected override void WriteOperands(IByteWriter emitter)
	{
		WriteObject(emitter, GetValue());
	}
	protected override void ExecuteCore(PageRenderer2 iop)
	{
		RenderTextFragment(iop, NodeConversion.ToFieldTarget(GetValue(), iop.GetContent()), 0);
	}
	public override DraneZo.Operator GetOperator(int idx)
	{
		return new ShowText(idx, this);
	}
	public override void RenderElement(PageRenderer2 iop, IFontHost node)
	{
		// Unlike ExecuteCore, the key is resolved against the node passed in rather than the page
		// content.
		base.RenderElement(iop, node, NodeConversion.ToFieldTarget(GetValue(), node));
	}
}
