/*
 * A step that maps an offset back through the inverse of a matrix. It reads y and x as floats
 * together with either a matrix value or a six-number list. It pushes the transformed x and then y
 * as doubles. A stack of the wrong shape or a non-invertible matrix is reported as an error, and
 * Apply returns true in every case.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class TransformStep : CommandBase4
{
	private bool _initialized;
	public TransformStep()
	{
		if (!_initialized)
		{
			InitializeArgumentTypes();
			_initialized = true;
		}
	}
	private void InitializeArgumentTypes()
	{
		ArgumentTypes = new Type[] {
			typeof(DocumentItem)
		};
	}
	public override string GetStepName()
	{
		return "OrderAtAngle";
	}
	public override bool Apply(EvalStack output)
	{
		float yOffset;
		float xOffset;
		Matrix matrix;
		PointF[] offset;

		if (output.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase)))
		{
			yOffset = output.PeekAsStringValue().ToFloat();
			xOffset = output.PeekAsStringValue().ToFloat();
			matrix = output.PeekAsMatrixValue().GetMatrix();
		}
		else if (output.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ValueList3)))
		{
			var matrixs = output.PeekAsOperation().ToFloatArray();
			yOffset = output.PeekAsStringValue().ToFloat();
			xOffset = output.PeekAsStringValue().ToFloat();
			// The list supplies the elements in GDI+ order: m11, m12, m21, m22, dx and dy.
			matrix = new Matrix(matrixs[0], matrixs[1], matrixs[2], matrixs[3], matrixs[4], matrixs[5]);
		}
		else
		{
			DocumentItem.ReportError(output, new UnsupportedError());
			return true;
		}

		if (matrix.IsInvertible)
		{
			var invertMatrix = matrix.Clone();
			invertMatrix.Invert();

			offset = new PointF[] { new PointF(xOffset, yOffset) };

			// TransformVectors ignores the translation, so only the linear part applies: with a
			// scale of 2 on both axes, the inverse maps (4, 6) to (2, 3).
			invertMatrix.TransformVectors(offset);

			output.Push((double)offset[0].X);
			output.Push((double)offset[0].Y);
		}
		else
		{
			DocumentItem.ReportError(output, new FormatError());
		}

		return true;
	}
}
