/// <summary>
/// Groups, forwards, records and formats drawing data through several small classes.
/// GroupedSortedList keeps one shared list per double key, both in a lookup map and in its own
/// key-sorted base list. DelegatingProxy answers each call by reading the wrapped render settings.
/// GlyphMapper swaps a glyph for its first alternate. ConverterRegistry maps each static type to a
/// formatter once, in its static constructor, and the segment formatter uses that registry to turn
/// its float coordinates into text. PathSegmentBuilder splits a point array into two-point
/// elements.
/// </summary>
internal sealed class GroupedSortedList : System.Collections.Generic.SortedList<double, ContentStreamList>
{
	/// <summary>
	/// Lookup map holding the same list instances that the sorted base collection holds, so either
	/// view sees items added to a group.
	/// </summary>
	private ResourceMap<double, ContentStreamList> groups = new ResourceMap<double, ContentStreamList>();

	public GroupedSortedList()
	{
	}

	public void AddItem(double key, BucketItem item)
	{
		// A null result is taken to mean no group exists yet for this key.
		ContentStreamList value = groups[key];
		if (value == null)
		{
			value = new ContentStreamList();
			// The new list goes into both the map and the sorted base. Later adds to it show up in
			// both, and the key sorts among the others.
			groups.Add(key, value);
			Add(key, value);
		}
		value.Add(item);
	}

	[System.Runtime.CompilerServices.IndexerName("Group")]
	public ContentStreamList this[double key]
	{
		get
		{
			// Reads from the map rather than the sorted base, so a missing key gives whatever the
			// map's indexer returns.
			return groups[key];
		}
	}

	/// <summary>
	/// Index is a position in key order: with groups for keys 2.0 and 1.0, index 0 returns the list
	/// for 1.0.
	/// </summary>
	public ContentStreamList GetByIndex(int index)
	{
		// A position outside the range of Values throws rather than returning null.
		System.Collections.Generic.IList<ContentStreamList> values = Values;
		return values[index];
	}
}
internal sealed class DelegatingProxy : ValueHolder2<IRenderSettings>, IDomInfo
{
	[System.Runtime.CompilerServices.SpecialName]
	public string GetTagName()
	{
		return GetValue().TagName();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetId()
	{
		// Answers the id request with the settings' font name.
		return GetValue().FontName();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetText()
	{
		return GetValue().Title();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetX()
	{
		return GetValue().Color().GetX();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public FontStyle3 GetSource()
	{
		return GetValue().Pen();
	}

	internal IStreamSource2 GetSource2()
	{
		return GetValue().Color();
	}

	public System.IO.Stream OpenStream()
	{
		return GetValue().Color().GetStream();
	}

	/// <summary>
	/// Passes the right margin and the factor to the settings' own ApplyMargin, which computes the
	/// result.
	/// </summary>
	public float Scale(float factor)
	{
		IRenderSettings settings = GetValue();
		float margin = GetValue().RightMargin();
		return settings.ApplyMargin(margin, factor);
	}

	public float Offset(float factor)
	{
		IRenderSettings settings = GetValue();
		// Same as Scale, but with the left margin.
		float margin = GetValue().LeftMargin();
		return settings.ApplyMargin(margin, factor);
	}

	public int GetCount()
	{
		return GetValue().Width();
	}
}
internal sealed class ShapeRecord : FieldBase
{
	private RemapTable firstPart;

	private PartReference secondPart;

	private ushort flags;

	/// <summary>
	/// The three parts can be read from outside, but their setters are private, so only this class
	/// assigns them.
	/// </summary>
	internal RemapTable FirstPart()
	{
		return firstPart;
	}

	private void SetFirstPart(RemapTable value)
	{
		firstPart = value;
	}

	internal PartReference SecondPart()
	{
		return secondPart;
	}

	private void SetSecondPart(PartReference value)
	{
		secondPart = value;
	}

	internal ushort Flags()
	{
		return flags;
	}

	private void SetFlags(ushort value)
	{
		flags = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string GetLabel()
	{
		// The label comes from the string table, not from the record's fields.
		return StringTable5.Lookup(-844786096);
	}
}
internal sealed class GlyphMapper : ItemBase
{
	private readonly GlyphSource source;

	internal GlyphMapper(GlyphSource source)
	{
		this.source = source;
	}

	public bool TryMapGlyph(GlyphRun3 run, ref int index)
	{
		// Maps the glyph id at the current position through the source's remap table; -1 means the
		// glyph is not covered.
		int num = source.GetRemapTable().GetEntry(run.GetGlyphAt(index).GetGlyphId());
		if (num == -1)
		{
			// On failure the index is left unchanged, so the caller can move past this glyph
			// another way.
			return false;
		}
		// A covered glyph with an empty alternates list also counts as not mapped.
		if (source.GetAlternates()[num].Count < 1)
		{
			return false;
		}
		int num2 = source.GetAlternates()[num][0];
		GlyphInfo5 glyph = run.GetGlyphs()[index];
		// Only the glyph id changes; advance, offsets, cluster and properties are kept, and the
		// fifth argument is passed as null. For example, entry 3 with alternates {57, 60} becomes
		// glyph 57.
		run.GetGlyphs()[index] = new GlyphInfo5(num2, glyph.GetAdvance(), glyph.GetXOffset(), glyph.GetYOffset(), null, glyph.GetCluster(), glyph.GetProperties());
		// Moves past the replaced glyph: index 4 becomes 5.
		index++;
		return true;
	}
}
internal sealed class ItemMatcher : AnnotationWriter
{
	protected override bool IsMatchAt(System.Collections.Generic.List<Node2> items, int index, bool flag)
	{
		// Reading the item still throws for an index outside the list, although the match result
		// is always false.
		Node2 node = items[index];
		return false;
	}
}
internal static class ConverterRegistry
{
	/// <summary>
	/// Runs once before the first use of the class, so every formatter is registered before
	/// FormatValue looks one up.
	/// </summary>
	static ConverterRegistry()
	{
		Register<AnimatedBooleanValue>(new BoolValueSelector());
		Register<AnimatedLength3>(new AnimatedLengthFormatter());
		Register<LengthValue4>(new LengthValueFormatter());
		Register<AnimatedNumber>(new AnimatedNumberFormatter());
		Register<IItem3>(new ItemFormatter());
		Register<ViewBoxAttribute>(new AnimatedValueResolver());
		Register<AnimatedString>(new AnimatedStringFormatter());
		Register<NumberList>(new NumberListFormatter());
		Register<AnimatedEnum>(new AnimatedEnumFormatter());
		Register<AnimatedInteger>(new AnimatedIntegerFormatter());
		Register<AnimatedLength4>(new SvgLengthFormatter());
		Register<WrappedValue>(new WrappedValueFormatter());
		Register<AspectRatio>(new AspectRatioFormatter());
		Register<System.Collections.Generic.IEnumerable<AnimatedLength3>>(new SpaceSeparatedJoiner());
		Register<System.Collections.Generic.IEnumerable<IItem3>>(new SpaceJoinFormatter());
		Register<bool>(new BooleanFormatter());
		Register<float>(new FloatFormatter());
		Register<long>(new Int64Formatter());
		Register<ushort>(new UInt16Formatter());
		Register<double>(new DoubleFormatter());
		Register<ImageFilter2>(new KeyLookup());
		Register<Point2>(new PointFormatter2());
		Register<AnimatedLength>(new AnimatedLengthFormatter2());
		Register<AnimatedPoint>(new AnimatedPointFormatter());
		Register<AnimatedRect>(new RectangleFormatter());
		Register<string>(new StringFormatter());
		Register<AnimatedText>(new AnimatedTextFormatter());
		Register<PaintValue>(new PaintValueFormatter());
		Register<FillValue>(new FillValueFormatter());
		Register<SvgTransformList>(new TransformListFormatter());
		Register<StateValue>(new StateValueFormatter());
		Register<AngleValue>(new AngleValueFormatter());
		Register<SourceDescriptor>(new SourceDescriptorFormatter());
		Register<TransformItem>(new TransformItemFormatter());
		Register<PathPoint>(new PathPointFormatter());
		Register<AbsolutePoint>(new AbsolutePointFormatter());
		Register<OffsetValue>(new OffsetValueFormatter());
		Register<ContainerNode3>(new ContainerNodeFormatter());
		Register<PathSegmentData6>(new PathSegmentFormatter6());
		Register<RelativePoint>(new RelativePointFormatter());
		Register<PathSegmentData7>(new PathSegmentFormatter7());
		Register<PathSegmentData4>(new PathSegmentFormatter4());
		Register<PathSegmentData3>(new PathSegmentFormatter3());
		Register<PathSegmentData8>(new PathSegmentFormatter8());
		Register<PathSegmentData9>(new PathSegmentFormatter9());
		Register<PathSegmentData2>(new PathSegmentFormatter2());
		Register<PathSegmentData10>(new PathSegmentFormatter10());
		Register<PathSegmentData>(new PathSegmentFormatter());
		Register<PathSegmentData11>(new PathSegmentFormatter11());
		Register<PathData>(new PathDataFormatter());
		Register<NumberItem>(new NumberItemFormatter());
		Register<SvgPathSegClosePath>(new ClosePathFormatter());
		Register<PathSegmentData12>(new PathSegmentFormatter12());
		Register<PathSegmentData5>(new PathSegmentFormatter5());
		Register<AffineMatrix2>(new RecordValueFormatter());
		Register<AdjustValue>(new AdjustValueFormatter());
	}

	private static void Register<T>(IConverter<T> converter)
	{
		TypeRegistry<IFormatter>.Add<T>(converter);
	}

	public static string FormatValue<T>(T value, FormatProvider provider)
	{
		// The formatter is chosen by the static type T, not the runtime type:
		// FormatValue<float>(1.5f) uses the one registered for float.
		IFormatter formatter = TypeRegistry<IFormatter>.Get<T>();
		object arg = value;
		return formatter.Format(arg, provider);
	}

	public static string FormatValue<T>(T value)
	{
		// Overload that passes a default provider.
		return FormatValue<T>(value, default(FormatProvider));
	}
}
internal sealed class PathSegmentBuilder : GuardedOperation
{
	protected override void Execute()
	{
		// An "as" cast, so a context that is not a PathState gives null here.
		PathState state = GetContext() as PathState;
		System.Drawing.PointF[] array = state.GetPoints();
		// Points are consumed in pairs, and an odd last point is dropped: 5 points give 2
		// elements.
		int count = array.Length / 2;
		for (int i = 0; i < count; i++)
		{
			System.Drawing.PointF[] pair = new System.Drawing.PointF[2]
			{
				array[i * 2],
				array[i * 2 + 1]
			};
			PathElement element = PathElement.Create(pair, false);
			// Each element takes the current handler's style before it is added to that handler.
			element.SetStyle(GetCurrentHandler().GetStyle());
			GetCurrentHandler().AddElement(element);
		}
	}
}
internal sealed class PathSegmentFormatter : TypedSerializerBase<PathSegmentData>
{
	public override string Format(PathSegmentData segment, FormatProvider provider)
	{
		string format = StringTable5.Lookup(-844913263);
		// Argument 0 is a comma and argument 1 a table string. Slots 2 to 6 are filled below with
		// the segment letter and then X2, Y2, X, Y.
		object[] array = new object[7]
		{
			',',
			StringTable5.Lookup(-844756260),
			null,
			null,
			null,
			null,
			null
		};
		array[2] = segment.PathSegTypeAsLetter;
		// Each coordinate is formatted through the registry's float formatter, so all four share
		// that formatting.
		array[3] = ConverterRegistry.FormatValue<float>(segment.X2);
		array[4] = ConverterRegistry.FormatValue<float>(segment.Y2);
		array[5] = ConverterRegistry.FormatValue<float>(segment.X);
		array[6] = ConverterRegistry.FormatValue<float>(segment.Y);
		return string.Format(format, array);
	}
}
