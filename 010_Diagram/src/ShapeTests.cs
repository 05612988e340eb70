/*
 * Static checks on documents and geometry. HasGeometry tries local geometry first and then remote,
 * and a null document or format counts as none. HasFormula is true when either GetOwner3 or
 * GetGeometryTarget is non-null.
 */
using System;

internal sealed class ShapeTests
{
	public ShapeTests()
	{
	}

	public static bool HasGeometry(IDocumentSource source)
	{
		if (!HasLocalGeometry(source))
		{
			return HasRemoteGeometry(source);
		}
		return true;
	}

	public static bool HasLocalGeometry(IDocumentSource source)
	{
		if (source.GetDocument() != null)
		{
			return !source.GetDocument().ymc();
		}
		return false;
	}

	public static bool HasRemoteGeometry(IDocumentSource source)
	{
		if (source.GetFormat() != null)
		{
			return source.GetFormat().Count() != 0;
		}
		return false;
	}

	public static bool HasFormula(ShapeGeometry geometry)
	{
		if (geometry.GetOwner3() == null)
		{
			return geometry.GetGeometryTarget() != null;
		}
		return true;
	}
}
