/*
 * Represents a path line-to operator with its end point. ReadOperands takes the two coordinates,
 * WriteOperands and AppendOperands write them back with the operator name last, and Render extends
 * the current path to the point.
 */
using System;
using System.Text;

internal sealed partial class LineToSegment : ContentOperatorHandler
{
	private double x;

	private double y;

	public LineToSegment(double x, double y)
		: this()
	{
		SetX(x);
		SetY(y);
	}

	public double GetX()
	{
		return x;
	}

	private void SetX(double value)
	{
		x = value;
	}

	public double GetY()
	{
		return y;
	}

	private void SetY(double value)
	{
		y = value;
	}

	public override void ReadOperands(params Operand[] operands)
	{
		// Exactly two operands are required, in x-then-y order. With any other count, the handler
		// is marked invalid and the coordinates keep their previous values.
		if (operands.Length == 2)
		{
			SetY(operands[1].ToDouble());
			SetX(operands[0].ToDouble());
		}
		else
		{
			isValid = false;
		}
	}

	protected override void WriteOperands(IByteWriter writer)
	{
		WriteOperand(writer, new Operand(GetX()));
		WriteOperand(writer, new Operand(GetY()));
	}

	protected override void Render(RenderContext context)
	{
		IPathBuilder6 path = context.GetGraphics().GetPathBuilder();
		// Rendering requires a path builder from the graphics context; without one, it throws.
		if (path == null)
		{
			throw new InvalidOperationException();
		}
		// The coordinates are narrowed from double to float for the path builder.
		float x = (float)GetX();
		path.LineTo(x, (float)GetY());
	}

	public override DraneZo.Operator CreateOperator(int index)
	{
		return new DraneZo.Operators.LineTo(index, this);
	}

	public override void AppendOperands(StringBuilder builder)
	{
		// The output is "x y name", with each number formatted by FormatNumber and followed by a
		// space.
		builder.Append(ContentOperatorHandler.FormatNumber(GetX())).Append(' ');
		builder.Append(ContentOperatorHandler.FormatNumber(GetY())).Append(' ');
		builder.Append(GetName());
	}
}
