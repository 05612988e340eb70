/*
 * Holds the five raster-image attributes of one operator and, when applied, pushes them into the
 * content context's raster state and current element state. AssignAttribute files attributes by
 * their name, WriteTo serializes them in a fixed order followed by the operator code, and ApplyTo
 * uses them only when all five are present.
 */
using Aspose.Pcl.Creader.Attr;

internal sealed class RasterImageAttributes : Annotation2
{
	private AttrNode colorMapping;

	private AttrNode colorDepth;

	private AttrNode sourceWidth;

	private AttrNode sourceHeight;

	private AttrNode destinationSize;

	public override void ApplyTo(ContentContext context)
	{
		// If any attribute is missing, the whole step is skipped and no raster setting changes.
		if (colorMapping != null && colorDepth != null && sourceWidth != null && sourceHeight != null && destinationSize != null)
		{
			// The context must also implement ITextReader, or the cast throws
			// InvalidCastException.
			IElementState state = ((ITextReader)context).GetCurrentToken();
			int num = Annotation2.GetIntValue(colorMapping);
			state.SetFilter(RasterUtil.CreateFilter(num));
			int num2 = Annotation2.GetIntValue(colorDepth);
			// A colour depth outside 0 through 2 leaves the layout unchanged, while the other
			// settings are still applied.
			if (num2 >= 0 && num2 <= 2)
			{
				state.SetLayout((ColorDepthMode)num2);
			}
			int num3 = Annotation2.GetIntValue(sourceWidth);
			context.GetRasterState().SetSourceWidth(num3);
			int num4 = Annotation2.GetIntValue(sourceHeight);
			context.GetRasterState().SetSourceHeight(num4);
			// Destination size is read as width then height, so the array needs at least two
			// values.
			float[] array = Annotation2.GetFloatArray(destinationSize);
			context.GetRasterState().SetDestinationWidth(array[0]);
			context.GetRasterState().SetDestinationHeight(array[1]);
			// Raster position is reset to 0 once the new dimensions are in place.
			context.SetRasterPosition(0);
		}
	}

	public override string OperatorName()
	{
		return Annotation2.GetOperatorName(176);
	}

	public override void WriteTo(AttributeWriter writer)
	{
		Annotation2.WriteAttribute(colorMapping, writer);
		Annotation2.WriteAttribute(colorDepth, writer);
		Annotation2.WriteAttribute(sourceWidth, writer);
		Annotation2.WriteAttribute(sourceHeight, writer);
		Annotation2.WriteAttribute(destinationSize, writer);
		writer.WriteOperator(176);
	}

	/// <summary>
	/// Unknown names are ignored, and a repeated name replaces the earlier attribute.
	/// </summary>
	protected internal override void AssignAttribute(AttrNode attribute)
	{
		if (attribute.GetAttributeName() == AttrName.ColorMapping)
		{
			colorMapping = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.ColorDepth)
		{
			colorDepth = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.SourceWidth)
		{
			sourceWidth = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.SourceHeight)
		{
			sourceHeight = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.DestinationSize)
		{
			destinationSize = attribute;
		}
	}

	public AttrNode GetColorMapping()
	{
		return colorMapping;
	}

	public void SetColorMapping(AttrNode value)
	{
		colorMapping = value;
	}

	public AttrNode GetColorDepth()
	{
		return colorDepth;
	}

	public void SetColorDepth(AttrNode value)
	{
		colorDepth = value;
	}

	public AttrNode GetSourceWidth()
	{
		return sourceWidth;
	}

	public void SetSourceWidth(AttrNode value)
	{
		sourceWidth = value;
	}

	public AttrNode GetSourceHeight()
	{
		return sourceHeight;
	}

	public void SetSourceHeight(AttrNode value)
	{
		sourceHeight = value;
	}

	public AttrNode GetDestinationSize()
	{
		return destinationSize;
	}

	public void SetDestinationSize(AttrNode value)
	{
		destinationSize = value;
	}
}
