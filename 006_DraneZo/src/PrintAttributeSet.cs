/*
 * Gathers up to ten page-setup attributes by name, turns several of them into a single ChangeSet,
 * and can write all of them back out. VisitNode is the intake, where each attribute lands in the
 * field that matches its name. GetNodeChain reads orientation, media source, media size, custom
 * media size with its units, and media type, and checks ranges where noted. The emit method writes
 * the ten fields in a fixed order and ends with the code 67, the same number that Name renders as
 * hex.
 */
using System.Collections.Generic;

internal sealed class PrintAttributeSet : AttributeValue2
{
	private Attribute3 orientation;

	private Attribute3 mediaSize;

	private Attribute3 customMediaSize;

	private Attribute3 customMediaSizeUnits;

	private Attribute3 mediaType;

	private Attribute3 mediaSource;

	private Attribute3 mediaDestination;

	private Attribute3 simplexPageMode;

	private Attribute3 duplexPageMode;

	private Attribute3 duplexPageSide;

	/// <summary>
	/// The returned list holds one ChangeSet even when no attribute was visited.
	/// </summary>
	public override IList<IByteBuffer> GetNodeChain()
	{
		IList<IByteBuffer> list = new List<IByteBuffer>();
		ChangeSet changeSet = new ChangeSet();
		if (orientation != null)
		{
			int num = AttributeValue2.GetIntValue(orientation);
			// Orientation values outside 0 to 3 are dropped without being passed on.
			if (num >= 0 && num <= 3)
			{
				changeSet.__na1522fbd420bcce38f73dfef(num);
			}
		}
		if (mediaSource != null)
		{
			int num2 = AttributeValue2.GetIntValue(mediaSource);
			changeSet.__n2add6753b5bbb2d9e4d32a21(num2);
		}
		if (mediaSize != null)
		{
			// A blob media size is applied as a string through chvt; any other form is applied as
			// an integer code.
			if (mediaSize is AttributeBlob)
			{
				string text = AttributeValue2.GetStringValue(mediaSize);
				changeSet.chvt(text);
			}
			else
			{
				int num3 = AttributeValue2.GetIntValue(mediaSize);
				changeSet.__nb0c94dbec13fc60931a4f2e1(num3);
			}
		}
		BorderStyle2 units = default(BorderStyle2);
		if (customMediaSizeUnits != null)
		{
			int num4 = AttributeValue2.GetIntValue(customMediaSizeUnits);
			// The custom size needs units in the range 0 to 2; otherwise it is ignored even when
			// present. For units 1 and a pair [a, b], chvp receives a converted with unit 1 and
			// chvr receives b converted the same way.
			if (num4 >= 0 && num4 <= 2)
			{
				units = (BorderStyle2)num4;
				if (customMediaSize != null)
				{
					float[] array = AttributeValue2.GetFloatPair(customMediaSize);
					changeSet.chvp(LayoutMath.ConvertByUnit(array[0], units));
					changeSet.chvr(LayoutMath.ConvertByUnit(array[1], units));
				}
			}
		}
		if (mediaType != null)
		{
			string text2 = AttributeValue2.GetStringValue(mediaType);
			// Media type goes through the same chvt call as a blob media size, so when both are
			// set both calls are made, with media type second.
			changeSet.chvt(text2);
		}
		list.Add(changeSet);
		return list;
	}

	public override void ApplyEntry(RenderContext2 context)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Name()
	{
		return AttributeValue2.ToHexString(67);
	}

	public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter)
	{
		AttributeValue2.WriteAttribute(orientation, emitter);
		AttributeValue2.WriteAttribute(mediaSize, emitter);
		AttributeValue2.WriteAttribute(customMediaSize, emitter);
		AttributeValue2.WriteAttribute(customMediaSizeUnits, emitter);
		AttributeValue2.WriteAttribute(mediaType, emitter);
		AttributeValue2.WriteAttribute(mediaSource, emitter);
		AttributeValue2.WriteAttribute(mediaDestination, emitter);
		AttributeValue2.WriteAttribute(simplexPageMode, emitter);
		AttributeValue2.WriteAttribute(duplexPageMode, emitter);
		AttributeValue2.WriteAttribute(duplexPageSide, emitter);
		// Closes the written group with 67, the number also used by Name.
		emitter.godk(67);
	}

	protected internal override void VisitNode(Attribute3 attribute)
	{
		// Unmatched attribute names are ignored, and a repeated name overwrites the attribute
		// stored earlier.
		if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.Orientation)
		{
			orientation = attribute;
		}
		else if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.MediaSize)
		{
			mediaSize = attribute;
		}
		else if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.CustomMediaSize)
		{
			customMediaSize = attribute;
		}
		else if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.CustomMediaSizeUnits)
		{
			customMediaSizeUnits = attribute;
		}
		else if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.MediaType)
		{
			mediaType = attribute;
		}
		else if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.MediaSource)
		{
			mediaSource = attribute;
		}
		else if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.MediaDestination)
		{
			mediaDestination = attribute;
		}
		else if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.SimplexPageMode)
		{
			simplexPageMode = attribute;
		}
		else if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.DuplexPageMode)
		{
			duplexPageMode = attribute;
		}
		else if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.DuplexPageSide)
		{
			duplexPageSide = attribute;
		}
	}

	public Attribute3 GetOrientation()
	{
		return orientation;
	}

	public void SetOrientation(Attribute3 value)
	{
		orientation = value;
	}

	public Attribute3 GetMediaSize()
	{
		return mediaSize;
	}

	public void SetMediaSize(Attribute3 value)
	{
		mediaSize = value;
	}

	public Attribute3 GetCustomMediaSize()
	{
		return customMediaSize;
	}

	public void SetCustomMediaSize(Attribute3 value)
	{
		customMediaSize = value;
	}

	public Attribute3 GetCustomMediaSizeUnits()
	{
		return customMediaSizeUnits;
	}

	public void SetCustomMediaSizeUnits(Attribute3 value)
	{
		customMediaSizeUnits = value;
	}

	public Attribute3 GetMediaType()
	{
		return mediaType;
	}

	public void SetMediaType(Attribute3 value)
	{
		mediaType = value;
	}

	public Attribute3 GetMediaSource()
	{
		return mediaSource;
	}

	public void SetMediaSource(Attribute3 value)
	{
		mediaSource = value;
	}

	public Attribute3 GetMediaDestination()
	{
		return mediaDestination;
	}

	public void SetMediaDestination(Attribute3 value)
	{
		mediaDestination = value;
	}

	public Attribute3 GetSimplexPageMode()
	{
		return simplexPageMode;
	}

	public void SetSimplexPageMode(Attribute3 value)
	{
		simplexPageMode = value;
	}

	public Attribute3 GetDuplexPageMode()
	{
		return duplexPageMode;
	}

	public void SetDuplexPageMode(Attribute3 value)
	{
		duplexPageMode = value;
	}

	public Attribute3 GetDuplexPageSide()
	{
		return duplexPageSide;
	}

	public void SetDuplexPageSide(Attribute3 value)
	{
		duplexPageSide = value;
	}
}
