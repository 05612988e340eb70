/*
 * Geometry helpers for items with transforms: child items are walked in order with one shared
 * transform stack, bounds are mapped through the combined stack plus a local transform, and images
 * are compared by byte length, content hash, location and size.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

internal sealed partial class GeometryHelper3
{
	public static void ApplyTransforms(SizedItem item)
	{
		// The same stack object is passed for every child in turn.
		Stack<TransformMatrix4> stack = new Stack<TransformMatrix4>();
		int index = 0;
		while (true)
		{
			if (index < item.GetChildCount())
			{
				ProcessItem(item[index], stack);
				index++;
				continue;
			}
			break;
		}
	}

	private static RectangleF GetNormalizedBounds(TransformMatrix4 transform, EditableImage image)
	{
		// Cloning keeps the caller's matrix unchanged; the prepended matrix uses 1/width and
		// -1/height, so a zero width or height gives infinite factors.
		TransformMatrix4 matrix = transform.Clone();
		matrix.Multiply(new TransformMatrix4(1f / image.GetSize().Width, 0f, 0f, -1f / image.GetSize().Height, 0f, 1f), MatrixOrder.Prepend);
		return matrix.TransformRect(new RectangleF(image.GetLocation(), image.GetSize()));
	}

	private static bool AreImagesEqual(EditableImage first, EditableImage second)
	{
		if (first.GetBytes() == null)
		{
			return false;
		}
		if (second.GetBytes() == null)
		{
			return false;
		}
		// The length is checked before hashing so images of different sizes skip the hash; an
		// image with no bytes is never equal, even to another without bytes.
		if (first.GetBytes().Length != second.GetBytes().Length)
		{
			return false;
		}
		if (!HaveEqualHashes(first, second))
		{
			return false;
		}
		if (first.GetLocation() != second.GetLocation())
		{
			return false;
		}
		if (first.GetSize() != second.GetSize())
		{
			return false;
		}
		return true;
	}

	private static bool HaveEqualHashes(EditableImage first, EditableImage second)
	{
		HashAlgorithm hashAlgorithm = DigestAlgorithms.CreateDefaultHashAlgorithm();
		byte[] array = hashAlgorithm.ComputeHash(first.GetBytes());
		byte[] array2 = hashAlgorithm.ComputeHash(second.GetBytes());
		// Both digests come from one algorithm instance, so they have the same length and indexing
		// array2 by array's length stays in range.
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] != array2[i])
			{
				return false;
			}
		}
		return true;
	}

	private static RectangleF TransformBounds(RectangleF bounds, Stack<TransformMatrix4> stack, TransformMatrix4 transform)
	{
		RectangleF rectangle = bounds;
		return CombineTransforms(stack, transform).TransformRect(rectangle);
	}

	private static TransformMatrix4 CombineTransforms(Stack<TransformMatrix4> stack, TransformMatrix4 transform)
	{
		// Starting from the identity means an empty stack and a null transform leave bounds
		// unchanged; Stack<T> enumerates the most recently pushed entry first, null entries are
		// skipped and transform is multiplied in last.
		TransformMatrix4 result = new TransformMatrix4(1f, 0f, 0f, 1f, 0f, 0f);
		foreach (TransformMatrix4 item in stack)
		{
			if (item != null)
			{
				result.Multiply(item);
			}
		}
		if (transform != null)
		{
			result.Multiply(transform);
		}
		return result;
	}

	private static bool HasTransformChanged(TransformMatrix4 first, TransformMatrix4 second)
	{
		// Any nonzero M12 or M21 in either matrix counts as a change; otherwise only M11, M22 and
		// the Y offset are compared, and the X offset is not.
		if (first.GetM12() != 0f)
		{
			return true;
		}
		if (first.GetM21() != 0f)
		{
			return true;
		}
		if (second.GetM12() != 0f)
		{
			return true;
		}
		if (second.GetM21() != 0f)
		{
			return true;
		}
		if (first.GetM11() != second.GetM11())
		{
			return true;
		}
		if (first.GetM22() != second.GetM22())
		{
			return true;
		}
		if (first.GetOffsetY() != second.GetOffsetY())
		{
			return true;
		}
		return false;
	}
}
