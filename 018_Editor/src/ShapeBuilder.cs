/*
 * Collects the parts of a radial gradient shape one at a time and assembles them in BuildShape.
 * Position and ending shape may each be set once. Radius, size pair and extent exclude one
 * another, so each setter throws if a conflicting part is already stored. BuildShape checks the
 * collected state, including the inherited ggh and ggi, then creates the shape and applies the
 * stored parts.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Builder for the radial gradient shape.
/// </summary>
internal sealed class ShapeBuilder : ItemContainer
{
	/// <summary>
	/// Each nullable field records whether its part was set. endingShape has no such flag and
	/// treats its default enum value as unset.
	/// </summary>
	private BackgroundPosition2? position;
	private RadialGradientShape.EndingShapeType endingShape;
	private Length? radius;
	private LengthPair? size;
	private RadialGradientShape.Extent? extent;

	public ShapeBuilder()
	{
	}

	/// <summary>
	/// Gets the ending shape type.
	/// </summary>
	internal RadialGradientShape.EndingShapeType GetEndingShape()
	{
		return endingShape;
	}

	/// <summary>
	/// Stores the position.
	/// </summary>
	internal void SetScale(BackgroundPosition2 value)
	{
		if (position.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069054678), value.SerializeDefault(), position.Value.ToString()));
		}
		position = value;
	}

	/// <summary>
	/// Stores the ending shape type.
	/// </summary>
	internal void SetEndingShape(RadialGradientShape.EndingShapeType value)
	{
		// A second call is accepted if the first stored the default value, since that still reads
		// as unset.
		if (endingShape == default(RadialGradientShape.EndingShapeType))
		{
			endingShape = value;
			return;
		}
		throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069054834), value.ToString(), endingShape.ToString()));
	}

	/// <summary>
	/// Stores the single size length.
	/// </summary>
	public void SetEllipseSize(Length value)
	{
		// Stores one length as the radius. It is refused once any size form is set, or when the
		// ending shape is already Ellipse. The shape may be set later, so BuildShape repeats this
		// check.
		if (radius.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069054880), radius.Value));
		}
		if (size.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069054917), size.Value));
		}
		if (extent.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069054072), extent.Value));
		}
		if (endingShape == RadialGradientShape.EndingShapeType.Ellipse)
		{
			throw new InvalidOperationException(StringResolver.bsm(-1069054116));
		}
		radius = value;
	}

	/// <summary>
	/// Stores the pair of size lengths.
	/// </summary>
	public void SetCircleSize(Length first, Length second)
	{
		// Stores two lengths as the size pair. It is refused once any size form is set, or when
		// the ending shape is already Circle.
		if (size.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069054153), size.Value));
		}
		if (radius.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069054327), radius.Value));
		}
		if (extent.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069054370), extent.Value));
		}
		if (endingShape == RadialGradientShape.EndingShapeType.Circle)
		{
			throw new InvalidOperationException(StringResolver.bsm(-1069054431));
		}
		size = LengthPair.Create(first, second);
	}

	/// <summary>
	/// Stores the extent.
	/// </summary>
	public void SetExtent(RadialGradientShape.Extent value)
	{
		// Extent excludes the radius and the size pair but, unlike them, has no ending-shape
		// check.
		if (extent.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069041251), extent.Value));
		}
		if (radius.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069041322), radius.Value));
		}
		if (size.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069041350), size.Value));
		}
		extent = value;
	}

	/// <summary>
	/// Builds the shape from the stored data.
	/// </summary>
	internal RadialGradientShape BuildShape()
	{
		// Requires ggh to have a value and ggi to hold at least two entries. The first two go to
		// Create and any further entries are appended in order; for example, four entries append
		// indices 2 and 3.
		if (!ggh.HasValue)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069041523)));
		}
		if (ggi.Count < 2)
		{
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069041570), ggi.Count));
		}
		// Catches the conflicts that arise when the ending shape was set after the size form.
		if (endingShape == RadialGradientShape.EndingShapeType.Circle && size.HasValue)
		{
			string message = StringResolver.bsm(-1069040700);
			LengthPair pair = size.Value;
			throw new InvalidOperationException(string.Format(message, pair.SerializeDefault()));
		}
		if (endingShape == RadialGradientShape.EndingShapeType.Ellipse && radius.HasValue)
		{
			string message = StringResolver.bsm(-1069040720);
			Length length = radius.Value;
			throw new InvalidOperationException(string.Format(message, length.SerializeDefault()));
		}
		RadialGradientShape shape = RadialGradientShape.Create(ggh.Value, endingShape, ggi[0], ggi[1]);
		if (ggi.Count > 2)
		{
			for (int i = 2; i < ggi.Count; i++)
			{
				shape.Append(ggi[i]);
			}
		}
		if (position.HasValue)
		{
			shape.SetPosition(position.Value);
		}
		// Extent is applied first, then radius, then size; the setters keep them exclusive, so at
		// most one is present.
		if (extent.HasValue)
		{
			shape.SetSizing(extent.Value);
		}
		else if (radius.HasValue)
		{
			shape.SetRadius(radius.Value);
		}
		else if (size.HasValue)
		{
			shape.SetSize(size.Value);
		}
		return shape;
	}
}
