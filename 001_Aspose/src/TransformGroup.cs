/*
 * Pairs a matrix with a list of TextRun3 entries built from filled shapes. Copy clones the matrix
 * and copies each entry through bzoi. GetTransform and GetElements return the live objects, not
 * copies.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal sealed class TransformGroup
{
	private Matrix transform;

	private List<TextRun3> elements;

	internal TransformGroup()
	{
		transform = new Matrix();
		elements = new List<TextRun3>();
	}

	internal TransformGroup Copy()
	{
		TransformGroup copy = new TransformGroup();
		copy.transform = transform.Clone();
		foreach (TextRun3 item in elements)
		{
			copy.elements.Add(item.bzoi());
		}
		return copy;
	}

	internal Matrix GetTransform()
	{
		return transform;
	}

	internal List<TextRun3> GetElements()
	{
		return elements;
	}

	internal void AddElement(FilledShape shape)
	{
		elements.Add(new TextRun3(shape));
	}

	/// <summary>
	/// The argument is cloned before inverting, so the caller's matrix stays the same. The inverse
	/// is appended to each entry's bzoh matrix.
	/// </summary>
	internal void TransformElements(Matrix matrix)
	{
		Matrix inverse = matrix.Clone();
		inverse.Invert();
		foreach (TextRun3 item in elements)
		{
			item.bzoh().Multiply(inverse, MatrixOrder.Append);
		}
	}
}
