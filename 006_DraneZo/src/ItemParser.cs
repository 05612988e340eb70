/*
 * Reads an XML block tree through a cursor and builds step-chain objects from it. ResolveAsset
 * walks the current element's children and keeps the last block that Resolve recognizes. Resolve
 * dispatches on the local name to one of six builders. Each builder reads its own attributes and
 * then calls ParseSteps, which turns each recognized child into a filter, transform or factory and
 * skips the rest. All methods share the cursor field, and each public call replaces it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Builds chains of steps from block elements.
/// </summary>
internal sealed class ItemParser : IAssetResolver
{
	#region Fields

	/// <summary>
	/// Set by both public methods and read by every private builder, so the helpers always use the
	/// reader passed most recently.
	/// </summary>
	private XmlCursor cursor;

	#endregion

	#region Methods

	public IPathSegments ResolveAsset(XmlCursor reader)
	{
		cursor = reader;
		// The starting element's name is captured once and passed to every FindElement call, so
		// the scan stays tied to that element even as the cursor moves.
		string tagName = cursor.GetLocalName();
		IPathSegments block = null;
		while (cursor.FindElement(tagName))
		{
			string element = cursor.GetLocalName();
			// These six names must match the checks in Resolve; a name added there but not here
			// would be skipped instead of parsed.
			if (element == StringDecoder2.GetString(1580860046) || element == StringDecoder2.GetString(1580860061)
				|| element == StringDecoder2.GetString(1580860051) || element == StringDecoder2.GetString(1580860067)
				|| element == StringDecoder2.GetString(1580860080) || element == StringDecoder2.GetString(1580862790))
			{
				IPathSegments newBlock = Resolve(cursor);
				// Each recognized block replaces the previous one, so with children A and B only B
				// is returned, and null comes back when none match.
				if (newBlock != null)
				{
					block = newBlock;
				}
			}
			else
			{
				// Unrecognized children are skipped so that their content is not read as blocks.
				cursor.SkipElement();
			}
		}
		return block;
	}

	/// <summary>
	/// Parses a block element; returns null for an unknown element.
	/// </summary>
	public IPathSegments Resolve(XmlCursor reader)
	{
		// Stored because the private builders take no reader parameter and read from this field
		// instead.
		cursor = reader;
		string elementName = reader.GetLocalName();

		if (elementName == StringDecoder2.GetString(1580860046))
			return ParseHslAdjustment();
		if (elementName == StringDecoder2.GetString(1580860061))
			return ParseLabel();
		if (elementName == StringDecoder2.GetString(1580860051))
			return ParseOperation();
		if (elementName == StringDecoder2.GetString(1580860067))
			return ParseColorSource();
		if (elementName == StringDecoder2.GetString(1580860080))
			return ParseColorPaint();
		if (elementName == StringDecoder2.GetString(1580862790))
			return ParseContentBlock();

		return null;
	}

	private StepChainTransform ParseContentBlock()
	{
		TextValue8 flowContent = new TextValue8();

		// Missing attributes become empty strings. Both are read while the cursor is still on this
		// element, before ParseSteps moves it through the children.
		flowContent.SetTitle(cursor.GetAttributeValue(StringDecoder2.GetString(1580719538), string.Empty));
		flowContent.SetContent(cursor.GetAttributeValue(StringDecoder2.GetString(1580862805), string.Empty));

		flowContent.SetSteps(ParseSteps());

		return flowContent;
	}

	/// <summary>
	/// Reads the child elements and returns the steps they describe.
	/// </summary>
	private List<IChainable2> ParseSteps()
	{
		// Steps keep document order; the list is empty when no child is recognized.
		List<IChainable2> elements = new List<IChainable2>();

		String element;
		string tagName = cursor.GetLocalName();
		while (cursor.FindElement(tagName))
		{
			element = cursor.GetLocalName();
			// A null name falls through to SkipElement, just like an unknown one.
			if (element != null)
			{
				if (element == StringDecoder2.GetString(1580593916))
				{
					// Most step kinds get a timestamp through ApplyTimestamp. DefaultFactory2,
					// CloneFactory, BrightnessFilter, GrayscaleFilter and ColorInverter are added
					// without one, and the two rotation kinds go through their own helpers.
					elements.Add(ApplyTimestamp(new OpacityFilter()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580593839))
				{
					elements.Add(new DefaultFactory2());
					continue;
				}
				if (element == StringDecoder2.GetString(1580682037))
				{
					elements.Add(ApplyTimestamp(new ImageEffect()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580584829))
				{
					elements.Add(ApplyTimestamp(new ColorChannelScaler()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862827))
				{
					elements.Add(ApplyTimestamp(new ZoomAdjuster()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862840))
				{
					elements.Add(ApplyTimestamp(new ColorAdjuster2()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862729))
				{
					elements.Add(ApplyTimestamp(new BoundsScaler()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862750))
				{
					elements.Add(ApplyTimestamp(new NoiseTintFilter()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862767))
				{
					elements.Add(new CloneFactory());
					continue;
				}
				if (element == StringDecoder2.GetString(1580718341))
				{
					elements.Add(ApplyTimestamp(new OpacityFilter2()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862780))
				{
					elements.Add(new BrightnessFilter());
					continue;
				}
				if (element == StringDecoder2.GetString(1580719606))
				{
					elements.Add(new GrayscaleFilter());
					continue;
				}
				if (element == StringDecoder2.GetString(1580862769))
				{
					elements.Add(ApplyTimestamp(new ColorAdjuster()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862922))
				{
					elements.Add(ApplyTimestamp(new ScaleTransformer()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862936))
				{
					elements.Add(ApplyTimestamp(new ChannelShifter()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580336608))
				{
					// This name builds a RotateTransform through SetMatrix, while the other
					// rotation name below builds a RotateTransform2 through SetRotation.
					AddMatrixRotation(elements);
					continue;
				}
				if (element == StringDecoder2.GetString(1580862958))
				{
					elements.Add(new ColorInverter());
					continue;
				}
				if (element == StringDecoder2.GetString(1580862944))
				{
					elements.Add(ApplyTimestamp(new HashTransform()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580718384))
				{
					elements.Add(ApplyTimestamp(new ColorAlphaScaler()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580654242))
				{
					elements.Add(ApplyTimestamp(new PassthroughFilter()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862970))
				{
					elements.Add(ApplyTimestamp(new ScaleTransform()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862857))
				{
					AddRotation(elements);
					continue;
				}
				if (element == StringDecoder2.GetString(1580862876))
				{
					elements.Add(ApplyTimestamp(new ScaleFilter3()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862867))
				{
					elements.Add(ApplyTimestamp(new PositionAdjuster()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862886))
				{
					elements.Add(ApplyTimestamp(new GlyphScaler()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862901))
				{
					elements.Add(ApplyTimestamp(new AlphaAdjustFilter()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862536))
				{
					elements.Add(ApplyTimestamp(new ScaleFilter()));
					continue;
				}
				if (element == StringDecoder2.GetString(1580862559))
				{
					elements.Add(ApplyTimestamp(new TimestampAdjuster()));
					continue;
				}
			}
			// Reached only for unknown or null names, since every match ends with continue.
			cursor.SkipElement();
		}

		return elements;
	}

	private TimedState ApplyTimestamp(TimedState element)
	{
		// A missing attribute yields 0.0, so the step gets a ScaledCoordinate of zero. The element
		// is returned so the call can sit directly inside elements.Add.
		element.SetTimestamp(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.GetString(1580719538), 0.0)));
		return element;
	}

	private void AddRotation(List<IChainable2> spans)
	{
		RotateTransform2 element = new RotateTransform2();
		// The angle comes from the same attribute that timestamps use, again defaulting to 0.0.
		element.SetRotation(new Angle2(cursor.GetAttributeDouble(StringDecoder2.GetString(1580719538), 0.0)));
		spans.Add(element);
	}

	private void AddMatrixRotation(List<IChainable2> spans)
	{
		RotateTransform element = new RotateTransform();
		element.SetMatrix(new Angle2(cursor.GetAttributeDouble(StringDecoder2.GetString(1580719538), 0.0)));
		spans.Add(element);
	}

	private StepChainTransform ParseColorPaint()
	{
		SolidColorPaint flowContent = new SolidColorPaint();

		flowContent.SetColorText(cursor.GetAttributeValue(StringDecoder2.GetString(1580719538), string.Empty));

		flowContent.SetSteps(ParseSteps());
		return flowContent;
	}

	private StepChainTransform ParseColorSource()
	{
		ColorSource2 flowContent = new ColorSource2();
		// Each channel keeps its raw attribute text, or an empty string when the attribute is
		// absent, wrapped in a ChannelValue.
		flowContent.SetRed(new ChannelValue(cursor.GetAttributeValue(StringDecoder2.GetString(1580717644), string.Empty)));
		flowContent.SetGreen(new ChannelValue(cursor.GetAttributeValue(StringDecoder2.GetString(1580707625), string.Empty)));
		flowContent.SetBlue(new ChannelValue(cursor.GetAttributeValue(StringDecoder2.GetString(1580711592), string.Empty)));
		flowContent.SetSteps(ParseSteps());
		return flowContent;
	}

	private IPathSegments ParseOperation()
	{
		string opName = cursor.GetAttributeValue(StringDecoder2.GetString(1580719538), string.Empty);
		// One specific name yields a ContentWrapper that carries only steps. Every other name,
		// including an empty one from a missing attribute, goes through NodeKindMapper.ParseKind.
		if (opName == StringDecoder2.GetString(1580862546))
		{
			ContentWrapper res = new ContentWrapper();
			res.SetSteps(ParseSteps());
			return res;
		}

		ConfiguredOperation flowContent = new ConfiguredOperation();
		flowContent.SetConfiguration(NodeKindMapper.ParseKind(opName));
		flowContent.SetSteps(ParseSteps());
		return flowContent;
	}

	private StepChainTransform ParseLabel()
	{
		LabelValue flowContent = new LabelValue();
		flowContent.SetText(cursor.GetAttributeValue(StringDecoder2.GetString(1580719538), string.Empty));
		flowContent.SetSteps(ParseSteps());
		return flowContent;
	}

	private StepChainTransform ParseHslAdjustment()
	{
		HslAdjustment flowContent = new HslAdjustment();
		// Hue is read as an integer, defaulting to 0, and wrapped in an Angle2, while saturation
		// and lightness keep their attribute text.
		flowContent.SetHue(new Angle2(cursor.GetAttributeInt(StringDecoder2.GetString(1580336608), 0)));
		flowContent.SetSaturation(new ChannelValue(cursor.GetAttributeValue(StringDecoder2.GetString(1580862944), string.Empty)));
		flowContent.SetLightness(new ChannelValue(cursor.GetAttributeValue(StringDecoder2.GetString(1580654242), string.Empty)));
		flowContent.SetSteps(ParseSteps());

		return flowContent;
	}

	#endregion
}
