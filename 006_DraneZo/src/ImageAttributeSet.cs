/*
 * Holds the attributes of one color-setting operator, operator byte 121. Attributes arrive by name
 * through VisitNode, ApplyEntry turns the ones present into changes on the render context's
 * graphics state, and Write emits them followed by the operator byte. Every field starts null and
 * stays null unless VisitNode or its setter fills it. ApplyEntry acts only on non-null fields, in
 * a fixed order in which later steps can overwrite earlier ones.
 */
using System;

internal sealed class ImageAttributeSet : AttributeValue2
{
	private Attribute3 rgbColor;
	private Attribute3 grayLevel;
	private Attribute3 patternSelectId;
	private Attribute3 patternOrigin;
	private Attribute3 newDestinationSize;
	private Attribute3 primaryArray;
	private Attribute3 primaryDepth;
	private Attribute3 nullPen;

	public Attribute3 GetRgbColor()
	{
		return rgbColor;
	}

	public void SetRgbColor(Attribute3 value)
	{
		rgbColor = value;
	}

	public Attribute3 GetGrayLevel()
	{
		return grayLevel;
	}

	public void SetGrayLevel(Attribute3 value)
	{
		grayLevel = value;
	}

	public Attribute3 GetPatternSelectId()
	{
		return patternSelectId;
	}

	public void SetPatternSelectId(Attribute3 value)
	{
		patternSelectId = value;
	}

	public Attribute3 GetPatternOrigin()
	{
		return patternOrigin;
	}

	public void SetPatternOrigin(Attribute3 value)
	{
		patternOrigin = value;
	}

	public Attribute3 GetNewDestinationSize()
	{
		return newDestinationSize;
	}

	public void SetNewDestinationSize(Attribute3 value)
	{
		newDestinationSize = value;
	}

	public Attribute3 GetPrimaryArray()
	{
		return primaryArray;
	}

	public void SetPrimaryArray(Attribute3 value)
	{
		primaryArray = value;
	}

	public Attribute3 GetPrimaryDepth()
	{
		return primaryDepth;
	}

	public void SetPrimaryDepth(Attribute3 value)
	{
		primaryDepth = value;
	}

	public Attribute3 GetNullPen()
	{
		return nullPen;
	}

	public void SetNullPen(Attribute3 value)
	{
		nullPen = value;
	}

	public override void ApplyEntry(RenderContext2 context)
	{
		// The context must also implement IIndexedCollection, or this cast throws.
		IIndexedCollection collection = (IIndexedCollection)(object)context;
		int[] array;
		if (rgbColor != null)
		{
			// An RGB color must carry exactly as many components as the Rgb space defines, or its
			// length is appended to the exception message; the first three components become red,
			// green and blue.
			array = AttributeValue2.GetColorComponents(rgbColor);
			if (array.Length != ColorSpaceHelper.GetComponentCount(BuilderKind.Rgb))
			{
				throw new ArgumentException(StringTable5.Lookup(-844200837) + array.Length);
			}
			collection.GetGraphicsState().SetColorSpace(BuilderKind.Rgb);
			collection.GetGraphicsState().SetColor(new ColorValue(array[0], array[1], array[2]));
		}
		if (grayLevel != null)
		{
			// A gray level is one byte value copied into all three channels, e.g. 128 gives (128,
			// 128, 128). This step runs after the RGB step, so a gray level wins when both are
			// present.
			int num = AttributeValue2.GetByteValue(grayLevel);
			collection.GetGraphicsState().SetColorSpace(BuilderKind.Gray);
			collection.GetGraphicsState().SetColor(new ColorValue(num, num, num));
		}
		if (patternSelectId != null)
		{
			// The selected pattern's color replaces the current color but leaves the color space
			// as it was, so the origin below takes effect only if the space is already Pattern.
			int num2 = ((CountSource)(object)patternSelectId).GetIntValue();
			ColorValue value = collection.GetPatterns().GetPattern(num2).GetColor();
			collection.GetGraphicsState().SetColor(value);
			if (patternOrigin != null)
			{
				// The row index goes to the pattern's X origin and the column index to its Y
				// origin.
				int num3 = ((AttrRange)(object)patternOrigin).GetRowIndex();
				int num4 = ((AttrRange)(object)patternOrigin).GetColumnIndex();
				if (collection.GetGraphicsState().GetColorSpace() == BuilderKind.Pattern)
				{
					collection.GetGraphicsState().GetColor().GetPattern().SetOriginX(num3);
					collection.GetGraphicsState().GetColor().GetPattern().SetOriginY(num4);
				}
			}
		}
		// The origin is applied whenever it is present, even when no pattern was selected, as long
		// as the current color space is Pattern.
		if (patternOrigin != null)
		{
			int num5 = ((AttrRange)(object)patternOrigin).GetRowIndex();
			int num6 = ((AttrRange)(object)patternOrigin).GetColumnIndex();
			if (collection.GetGraphicsState().GetColorSpace() == BuilderKind.Pattern)
			{
				collection.GetGraphicsState().GetColor().GetPattern().SetOriginX(num5);
				collection.GetGraphicsState().GetColor().GetPattern().SetOriginY(num6);
			}
		}
		// Primary components are checked against the component count of the current color space,
		// whichever earlier step set it; a mismatch throws with both counts in the message.
		if (primaryArray != null)
		{
			array = AttributeValue2.GetColorComponents(primaryArray);
			if (array.Length != ColorSpaceHelper.GetComponentCount(collection.GetGraphicsState().GetColorSpace()))
			{
				object[] array2 = new object[4];
				array2[0] = StringTable5.Lookup(-844200900);
				array2[1] = array.Length;
				array2[2] = StringTable5.Lookup(-845040807);
				array2[3] = ColorSpaceHelper.GetComponentCount(collection.GetGraphicsState().GetColorSpace());
				throw new ArgumentException(string.Concat(array2));
			}
			// With no current color, a blank one tagged with the current color space is created so
			// the channel setters below have a target.
			if (collection.GetGraphicsState().GetColor() == null)
			{
				collection.GetGraphicsState().SetColor(new ColorValue());
				collection.GetGraphicsState().GetColor().SetColorSpace(collection.GetGraphicsState().GetColorSpace());
			}
			// Only as many channels as there are components are set: a single gray component
			// updates red only and leaves green and blue as they were.
			collection.GetGraphicsState().GetColor().SetRed(array[0]);
			if (array.Length > 1)
			{
				collection.GetGraphicsState().GetColor().SetGreen(array[1]);
			}
			if (array.Length > 2)
			{
				collection.GetGraphicsState().GetColor().SetBlue(array[2]);
			}
		}
		// Clearing the color runs last, so a null pen overrides every color set above.
		if (nullPen != null)
		{
			collection.GetGraphicsState().SetColor(null);
		}
	}

	public override string OperatorName()
	{
		return AttributeValue2.ToHexString(121);
	}

	/// <summary>
	/// Writes the attributes in a fixed order, gray before RGB, then the operator byte; absent
	/// attributes are passed to WriteAttribute as null.
	/// </summary>
	public override void Write(Emitter4 emitter)
	{
		AttributeValue2.WriteAttribute(grayLevel, emitter);
		AttributeValue2.WriteAttribute(rgbColor, emitter);
		AttributeValue2.WriteAttribute(patternSelectId, emitter);
		AttributeValue2.WriteAttribute(patternOrigin, emitter);
		AttributeValue2.WriteAttribute(newDestinationSize, emitter);
		AttributeValue2.WriteAttribute(primaryArray, emitter);
		AttributeValue2.WriteAttribute(primaryDepth, emitter);
		AttributeValue2.WriteAttribute(nullPen, emitter);
		emitter.WriteOperator(121);
	}

	/// <summary>
	/// Stores the attribute in the field that matches its name. A later attribute with the same
	/// name replaces the earlier one, and names not listed here are ignored.
	/// </summary>
	protected internal override void VisitNode(Attribute3 attr)
	{
		if (attr.GetName() == Aspose.Pcl.Creader.Attr.AttrName.RGBColor)
		{
			rgbColor = attr;
		}
		else if (attr.GetName() == Aspose.Pcl.Creader.Attr.AttrName.GrayLevel)
		{
			grayLevel = attr;
		}
		else if (attr.GetName() == Aspose.Pcl.Creader.Attr.AttrName.PatternSelectID)
		{
			patternSelectId = attr;
		}
		else if (attr.GetName() == Aspose.Pcl.Creader.Attr.AttrName.PatternOrigin)
		{
			patternOrigin = attr;
		}
		else if (attr.GetName() == Aspose.Pcl.Creader.Attr.AttrName.NewDestinationSize)
		{
			newDestinationSize = attr;
		}
		else if (attr.GetName() == Aspose.Pcl.Creader.Attr.AttrName.PrimaryArray)
		{
			primaryArray = attr;
		}
		else if (attr.GetName() == Aspose.Pcl.Creader.Attr.AttrName.PrimaryDepth)
		{
			primaryDepth = attr;
		}
		else if (attr.GetName() == Aspose.Pcl.Creader.Attr.AttrName.NullPen)
		{
			nullPen = attr;
		}
	}
}
