/*
 * Holds the six components of a text matrix as doubles, fills them from a six-item operand list
 * and writes them back in that same order. ApplyTo narrows them to floats and passes them to the
 * page taken from the graphics state. CreateOperator wraps this instance in a SetTextMatrix with
 * the given index.
 */
using System.Collections.Generic;
using DraneZo.Operators;
internal sealed partial class TextMatrixOperator : OperatorBase
{
	internal double ScaleX;

	internal double ShearY;

	internal double ShearX;

	internal double ScaleY;

	internal double TranslateX;

	internal double TranslateY;

	public TextMatrixOperator(double scaleX, double shearY, double shearX, double scaleY, double translateX, double translateY)
		: this()
	{
		ScaleX = scaleX;
		ShearY = shearY;
		ShearX = shearX;
		ScaleY = scaleY;
		TranslateX = translateX;
		TranslateY = translateY;
	}

	protected override void ApplyTo(GraphicsState4 state)
	{
		RenderedPage obj = state.ebve();
		// Each double is cast to float, and the six are passed in field order: ScaleX, ShearY,
		// ShearX, ScaleY, TranslateX, TranslateY.
		float num = (float)ScaleX;
		double num2 = ShearY;
		float num3 = (float)num2;
		num2 = ShearX;
		float shearX = (float)num2;
		num2 = ScaleY;
		float scaleY = (float)num2;
		num2 = TranslateX;
		float translateX = (float)num2;
		num2 = TranslateY;
		obj.__nec4760f82792022b151c4178(num, num3, shearX, scaleY, translateX, (float)num2);
	}

	public override DraneZo.Operator CreateOperator(int index)
	{
		return new DraneZo.Operators.SetTextMatrix(index, this);
	}

	public override void ReadOperands(IList<OperandValue> operands)
	{
		// Any other operand count leaves all six fields unchanged and clears gvhk.
		if (operands.Count == 6)
		{
			ScaleX = operands[0].efuk();
			ShearY = operands[1].efuk();
			ShearX = operands[2].efuk();
			ScaleY = operands[3].efuk();
			TranslateX = operands[4].efuk();
			TranslateY = operands[5].efuk();
		}
		else
		{
			gvhk = false;
		}
	}

	protected override void WriteOperands(IBinaryStream stream)
	{
		// This order matches ReadOperands, so values that are written and then read land back in
		// the same fields.
		gvhu(stream, ScaleX);
		gvhu(stream, ShearY);
		gvhu(stream, ShearX);
		gvhu(stream, ScaleY);
		gvhu(stream, TranslateX);
		gvhu(stream, TranslateY);
	}
}
