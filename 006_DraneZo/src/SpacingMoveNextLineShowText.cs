using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Represents the PDF " text operator, whose operands are word spacing, character spacing and a
/// text string. ReadOperands and WriteValues handle the three values in the same order, and
/// AppendTo prints them in content-stream syntax. Render applies both spacings to the graphics
/// state before it shows the text. WithText returns a new instance rather than editing this one.
/// </summary>
internal sealed class SpacingMoveNextLineShowText : dap, IBuilderChain
{
	private double wordSpacing = 0.0;

	private double charSpacing = 0.0;

	private TextRunInfo text;

	public double WordSpacing()
	{
		return this.wordSpacing;
	}

	private void SetWordSpacing(double value)
	{
		wordSpacing = value;
	}

	public double CharSpacing()
	{
		return this.charSpacing;
	}

	private void SetCharSpacing(double value)
	{
		charSpacing = value;
	}

	public TextRunInfo Text()
	{
		return this.text;
	}

	private void SetText(TextRunInfo value)
	{
		this.text = value;
	}

	public IBuilderChain WithText(TextRunInfo newText)
	{
		return new SpacingMoveNextLineShowText(WordSpacing(), CharSpacing(), newText);
	}

	/// <summary>
	/// Any count other than three clears gvhk and keeps the current values. Otherwise operand 0 is
	/// word spacing, 1 is character spacing and 2 is the text, so operands 2, 0.5 and a string set
	/// word spacing 2 and character spacing 0.5.
	/// </summary>
	public override void ReadOperands(IList<OperandValue> operands)
	{
		if (operands.Count != 3)
		{
			gvhk = false;
			return;
		}
		SetWordSpacing(operands[0].efuk());
		SetCharSpacing(operands[1].efuk());
		OperandValue textOperand = operands[2];
		SetText(textOperand.efum());
	}

	protected override void WriteValues(IBinaryStream stream)
	{
		gvhu(stream, WordSpacing());
		gvhu(stream, CharSpacing());
		gvhv(stream, Text());
	}

	/// <summary>
	/// azxf runs first, and the text is shown only after both spacings are in place.
	/// </summary>
	protected override void Render(GraphicsState4 state)
	{
		azxf(state);
		state.ebve().__n53a183418595c9cedc84fd8e().__n5a993b1c266eeaa964ca7a9f(WordSpacing());
		state.ebve().__n53a183418595c9cedc84fd8e().__nca1da20c3f4c454f9a7e2814(CharSpacing());
		azxk(state, OperandFormatter.alvk(Text(), state.ebvh()), 0);
	}

	public override Operator CreateOperator(int index)
	{
		return new SetSpacingMoveToNextLineShowText(index, this);
	}

	/// <summary>
	/// Writes word spacing, character spacing, the string as formatted by OperatorBase.gvia and a
	/// closing ", separated by spaces.
	/// </summary>
	public override void AppendTo(StringBuilder builder)
	{
		builder.Append(WordSpacing()).Append(' ').Append(CharSpacing())
			.Append(' ')
			.Append(OperatorBase.gvia(Text().cpmb))
			.Append(' ')
			.Append('"');
	}

	public override void Emit(GraphicsState4 state, ITextRenderingState renderingState)
	{
		base.Emit(state, renderingState, OperandFormatter.alvk(Text(), renderingState));
	}

	public SpacingMoveNextLineShowText(double wordSpacingValue, double charSpacingValue, TextRunInfo textValue)
		: base(FontNames.femc)
	{
		SetWordSpacing(wordSpacingValue);
		SetCharSpacing(charSpacingValue);
		SetText(textValue);
	}
}
