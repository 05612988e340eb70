/*
 * Operator that maps an x, y pair from the stack as a vector, without translation, and pushes the
 * new x and then the new y. With just two numbers it uses the matrix from the stack's state. With
 * a six-number operand as well, it builds its own matrix and disposes it afterward. Any other
 * operand shape reports an UnsupportedError.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class TransformPointOperator : CommandBase4
{
	private bool initialized;

	public TransformPointOperator()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	public override string GetName()
	{
		return StringTable5.Lookup(-845030032);
	}

	private void InitializeTypes()
	{
		coxn = new Type[] { typeof(DocumentItem) };
	}

	public override bool Execute(EvalStack stack)
	{
		Matrix matrix;
		// Only a matrix built here is disposed, never the one taken from the stack's state.
		bool ownsMatrix = false;
		float y;
		float x;
		if (stack.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase)))
		{
			// y is read before x, so y is the topmost number.
			y = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
			x = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
			matrix = stack.__n9ceaa4ac80af10b144b7e2f3().__n769b161919cf7ed002c3ab96();
		}
		else if (stack.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ValueList3)))
		{
			ValueList3 operand = stack.PeekAsOperation();
			float[] values = operand.ToFloatArray();
			y = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
			x = stack.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
			matrix = new Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
			ownsMatrix = true;
			// For a matching label with a font entry present, a becomes 1 divided by the font
			// transform's element 0, and d becomes -1 divided by its element 3: elements 2 and 4
			// give 0.5 and -0.25.
			if (operand.Label.Equals(StringTable5.Lookup(-844877527)))
			{
				DocumentItem font = stack.__n9ceaa4ac80af10b144b7e2f3().__nfdba9b1932336ea9e0d8addd().__n576b6f9dc0c6a18836183d9c(StringTable5.Lookup(-845041637));
				if (font != null)
				{
					TransformedFont transformedFont = ((FontReference2)font).__nfdba9b1932336ea9e0d8addd();
					matrix.Dispose();
					matrix = new Matrix(1f / transformedFont.GetTransform().Elements[0], values[1], values[2], -1f / transformedFont.GetTransform().Elements[3], values[4], values[5]);
				}
			}
		}
		else
		{
			DocumentItem.ReportError(stack, new UnsupportedError());
			return true;
		}
		PointF[] points = new PointF[] { new PointF(x, y) };
		// TransformVectors ignores elements 4 and 5, so with (2, 0, 0, 3, 10, 10) the point (1, 1)
		// becomes (2, 3).
		matrix.TransformVectors(points);
		if (ownsMatrix)
		{
			matrix.Dispose();
		}
		stack.Push(points[0].X);
		stack.Push(points[0].Y);
		return true;
	}
}
