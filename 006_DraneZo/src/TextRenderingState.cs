/*
 * Represents the PDF operator that sets the text rendering mode. SetOperators reads the mode from
 * a single integer operand, and ExecuteCore copies it into the canvas text state. WriteOperands
 * and AppendTo write it back as an integer. Any integer is cast to the enum as is.
 */
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;

internal sealed partial class TextRenderingState : OperatorBase
{
	private TextRenderingMode renderingMode;

	public TextRenderingState(TextRenderingMode mode)
		: this()
	{
		SetRenderingMode(mode);
	}

	public TextRenderingMode GetRenderingMode()
	{
		return renderingMode;
	}

	internal void SetRenderingMode(TextRenderingMode mode)
	{
		renderingMode = mode;
	}

	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		renderer.GetCanvas().GetTextState().SetRenderingMode(GetRenderingMode());
	}

	public override Operator GetOperator(int index)
	{
		return new SetTextRenderingMode(index, this);
	}

	public override void SetOperators(IList<PdfValue> operands)
	{
		if (operands.Count == 1)
		{
			PdfValue pdfValue = operands[0];
			int num = pdfValue.GetInt();
			SetRenderingMode((TextRenderingMode)num);
		}
		else
		{
			// Any operand count other than one disables the operator and leaves the previous mode
			// unchanged.
			enabled = false;
		}
	}

	protected override void WriteOperands(IByteWriter writer)
	{
		WriteInt(writer, (int)GetRenderingMode());
	}

	public override void AppendTo(StringBuilder builder)
	{
		// The mode is formatted through FormatReal and followed by a space, then the operator
		// name.
		builder.Append(OperatorBase.FormatReal((int)GetRenderingMode())).Append(' ');
		builder.Append(GetName());
	}
}
