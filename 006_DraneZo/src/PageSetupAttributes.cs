/*
 * Holds the page-setup attributes of one operator and turns them into a single HitTarget command.
 * AssignAttribute files each incoming attribute into a field by its name, and the getters and
 * setters expose those fields. WriteTo serializes all ten fields in a fixed order, followed by the
 * operator code. CreateCommands reads only orientation, media source, size, custom size, units and
 * type. Destination, simplex and duplex settings are kept and written but produce no command, and
 * ApplyTo does nothing.
 */
using System.Collections.Generic;
using Aspose.Pcl.Creader.Attr;

internal sealed class PageSetupAttributes : Annotation2
{
	private AttrNode orientation;

	private AttrNode mediaSize;

	private AttrNode customMediaSize;

	private AttrNode customMediaSizeUnits;

	private AttrNode mediaType;

	private AttrNode mediaSource;

	private AttrNode mediaDestination;

	private AttrNode simplexPageMode;

	private AttrNode duplexPageMode;

	private AttrNode duplexPageSide;

	/// <summary>
	/// Returns a one-item list, and each attribute left null leaves the HitTarget's own default for
	/// that setting in place.
	/// </summary>
	public override IList<IStorable> CreateCommands()
	{
		IList<IStorable> commands = new List<IStorable>();
		HitTarget target = new HitTarget();
		if (orientation != null)
		{
			int num = Annotation2.GetIntValue(orientation);
			// Orientation values outside 0 through 3 are dropped without an error.
			if (num >= 0 && num <= 3)
			{
				target.SetOrientation(num);
			}
		}
		if (mediaSource != null)
		{
			int source = Annotation2.GetIntValue(mediaSource);
			target.SetMediaSource(source);
		}
		if (mediaSize != null)
		{
			// A keyword attribute names the size, and any other attribute is read as a numeric
			// size code.
			if (mediaSize is KeywordAttribute)
			{
				string sizeName = Annotation2.GetStringValue(mediaSize);
				target.SetMediaName(sizeName);
			}
			else
			{
				int sizeCode = Annotation2.GetIntValue(mediaSize);
				target.SetMediaSizeCode(sizeCode);
			}
		}
		MeasureUnit unit = MeasureUnit.Inch;
		if (customMediaSizeUnits != null)
		{
			int num2 = Annotation2.GetIntValue(customMediaSizeUnits);
			// The custom size is applied only when a units attribute is present and in 0 through
			// 2. Without one, customMediaSize is ignored rather than taken as inches.
			if (num2 >= 0 && num2 <= 2)
			{
				unit = (MeasureUnit)num2;
				if (customMediaSize != null)
				{
					// The array must hold width then height, and each value is converted from the
					// chosen unit to points.
					float[] size = Annotation2.GetFloatArray(customMediaSize);
					target.SetWidth(UnitConverter.ToPoints(size[0], unit));
					target.SetHeight(UnitConverter.ToPoints(size[1], unit));
				}
			}
		}
		// Media type also calls SetMediaName and runs after the size step, so it overrides a
		// keyword size name set above.
		if (mediaType != null)
		{
			string typeName = Annotation2.GetStringValue(mediaType);
			target.SetMediaName(typeName);
		}
		commands.Add(target);
		return commands;
	}

	public override void ApplyTo(ContentContext context)
	{
	}

	public override string OperatorName()
	{
		return Annotation2.GetOperatorName(67);
	}

	/// <summary>
	/// The order of these calls fixes the serialized attribute order, and the operator code goes
	/// last; null fields are passed as they are.
	/// </summary>
	public override void WriteTo(AttributeWriter writer)
	{
		Annotation2.WriteAttribute(orientation, writer);
		Annotation2.WriteAttribute(mediaSize, writer);
		Annotation2.WriteAttribute(customMediaSize, writer);
		Annotation2.WriteAttribute(customMediaSizeUnits, writer);
		Annotation2.WriteAttribute(mediaType, writer);
		Annotation2.WriteAttribute(mediaSource, writer);
		Annotation2.WriteAttribute(mediaDestination, writer);
		Annotation2.WriteAttribute(simplexPageMode, writer);
		Annotation2.WriteAttribute(duplexPageMode, writer);
		Annotation2.WriteAttribute(duplexPageSide, writer);
		writer.WriteOperator(67);
	}

	/// <summary>
	/// Names not listed are ignored, and a second attribute with the same name replaces the first.
	/// </summary>
	protected internal override void AssignAttribute(AttrNode attribute)
	{
		if (attribute.GetAttributeName() == AttrName.Orientation)
		{
			orientation = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.MediaSize)
		{
			mediaSize = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.CustomMediaSize)
		{
			customMediaSize = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.CustomMediaSizeUnits)
		{
			customMediaSizeUnits = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.MediaType)
		{
			mediaType = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.MediaSource)
		{
			mediaSource = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.MediaDestination)
		{
			mediaDestination = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.SimplexPageMode)
		{
			simplexPageMode = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.DuplexPageMode)
		{
			duplexPageMode = attribute;
		}
		else if (attribute.GetAttributeName() == AttrName.DuplexPageSide)
		{
			duplexPageSide = attribute;
		}
	}

	/// <summary>
	/// These accessors read and replace the stored nodes with no validation, because range checks
	/// happen only in CreateCommands.
	/// </summary>
	public AttrNode GetOrientation()
	{
		return orientation;
	}

	public void SetOrientation(AttrNode value)
	{
		orientation = value;
	}

	public AttrNode GetMediaSize()
	{
		return mediaSize;
	}

	public void SetMediaSize(AttrNode value)
	{
		mediaSize = value;
	}

	public AttrNode GetCustomMediaSize()
	{
		return customMediaSize;
	}

	public void SetCustomMediaSize(AttrNode value)
	{
		customMediaSize = value;
	}

	public AttrNode GetCustomMediaSizeUnits()
	{
		return customMediaSizeUnits;
	}

	public void SetCustomMediaSizeUnits(AttrNode value)
	{
		customMediaSizeUnits = value;
	}

	public AttrNode GetMediaType()
	{
		return mediaType;
	}

	public void SetMediaType(AttrNode value)
	{
		mediaType = value;
	}

	public AttrNode GetMediaSource()
	{
		return mediaSource;
	}

	public void SetMediaSource(AttrNode value)
	{
		mediaSource = value;
	}

	public AttrNode GetMediaDestination()
	{
		return mediaDestination;
	}

	public void SetMediaDestination(AttrNode value)
	{
		mediaDestination = value;
	}

	public AttrNode GetSimplexPageMode()
	{
		return simplexPageMode;
	}

	public void SetSimplexPageMode(AttrNode value)
	{
		simplexPageMode = value;
	}

	public AttrNode GetDuplexPageMode()
	{
		return duplexPageMode;
	}

	public void SetDuplexPageMode(AttrNode value)
	{
		duplexPageMode = value;
	}

	public AttrNode GetDuplexPageSide()
	{
		return duplexPageSide;
	}

	public void SetDuplexPageSide(AttrNode value)
	{
		duplexPageSide = value;
	}
}
