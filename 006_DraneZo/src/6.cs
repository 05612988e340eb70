/*
 * Groups several independent helpers: a rule that picks a font scale and offset from a keyword, an
 * XML reader that fills a ShapeHyperlink from child elements and attributes, a two-way converter
 * between text and PageJumpKind, a lazily built two-way table of numeric ids and names, a view
 * built from a PNG image, a string pair, an adapter that turns PropertyChanged events into
 * subscriptions, a one-argument ceiling function and a factory for a fixed list of handlers.
 * Keyword text is looked up at run time through StringDecoder2. The types share no state; only the
 * id table keeps static dictionaries, shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class FontScaleRule : ModelBase
{
	/// <summary>
	/// Offset and Scale keep their starting values of 0 and 1 until __nb8defe3c7382b964bf469f5e
	/// finds a matching keyword.
	/// </summary>
	public float Offset;

	public float Scale = 1f;

	/// <summary>
	/// Stores the keyword and element in the inherited fields and marks the rule active. Scale and
	/// Offset are not computed here, so callers must invoke __nb8defe3c7382b964bf469f5e before
	/// reading them.
	/// </summary>
	public FontScaleRule(string value, ReportElement element)
	{
		eqwd = value;
		target = element;
		isActive = true;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	/// <summary>
	/// Compares the stored keyword against eight keys with ordinal, case-sensitive Equals. Only the
	/// first two keys take values from StyleDefinition2; the other six set the neutral pair Scale 1
	/// and Offset 0. A keyword matching none leaves Scale and Offset as they were before the call.
	/// </summary>
	public override void __nb8defe3c7382b964bf469f5e()
	{
		if (eqwd.Equals(StringDecoder2.GetString(1580722214)))
		{
			Scale = StyleDefinition2.TinyInset;
			Offset = StyleDefinition2.SmallInset;
		}
		if (eqwd.Equals(StringDecoder2.GetString(1580722229)))
		{
			Scale = StyleDefinition2.MediumInset;
			Offset = StyleDefinition2.LargeInset;
		}
		if (eqwd.Equals(StringDecoder2.GetString(1580722376)))
		{
			Scale = 1f;
			Offset = 0f;
		}
		if (eqwd.Equals(StringDecoder2.GetString(1580722396)))
		{
			Scale = 1f;
			Offset = 0f;
		}
		if (eqwd.Equals(StringDecoder2.GetString(1580722387)))
		{
			Scale = 1f;
			Offset = 0f;
		}
		if (eqwd.Equals(StringDecoder2.GetString(1580722313)))
		{
			Scale = 1f;
			Offset = 0f;
		}
		if (eqwd.Equals(StringDecoder2.GetString(1580722406)))
		{
			Scale = 1f;
			Offset = 0f;
		}
		if (eqwd.Equals(StringDecoder2.GetString(1580722426)))
		{
			Scale = 1f;
			Offset = 0f;
		}
	}
}
/// <summary>
/// Holds the target settings, shape id and optional start and end slide numbers; title, label,
/// mode, offsets and the other values read below go through setters inherited from XmlConfig.
/// </summary>
internal class ShapeHyperlink : XmlConfig
{
	private ElementSettings target;

	private uint shapeId;

	/// <summary>
	/// Stays null, as does endSlide, when its attribute is absent or does not parse as an unsigned
	/// integer.
	/// </summary>
	private uint? startSlide;

	private uint? endSlide;

	internal ElementSettings GetTarget()
	{
		return target;
	}

	internal void SetTarget(ElementSettings value)
	{
		target = value;
	}

	internal uint GetShapeId()
	{
		return shapeId;
	}

	internal void SetShapeId(uint value)
	{
		shapeId = value;
	}

	internal uint? GetStartSlide()
	{
		return startSlide;
	}

	internal void SetStartSlide(uint? value)
	{
		startSlide = value;
	}

	internal uint? GetEndSlide()
	{
		return endSlide;
	}

	internal void SetEndSlide(uint? value)
	{
		endSlide = value;
	}

	/// <summary>
	/// Child elements and attributes fill different properties, so the order of the two passes does
	/// not change the result.
	/// </summary>
	internal static ShapeHyperlink FromXml(global::System.Xml.XmlNode xmlNode)
	{
		ShapeHyperlink node = new ShapeHyperlink();
		ReadChildren(xmlNode, node);
		ReadAttributes(xmlNode, node);
		return node;
	}

	private static void ReadChildren(global::System.Xml.XmlNode xmlNode, ShapeHyperlink node)
	{
		// Element names are compared ignoring case. Unknown elements are skipped, and a repeated
		// element replaces the value set by an earlier one.
		foreach (global::System.Xml.XmlNode current in xmlNode.ChildNodes)
		{
			if (current.LocalName.Equals(StringDecoder2.GetString(1580723166), StringComparison.OrdinalIgnoreCase))
			{
				node.SetTarget(ElementSettings.FromXml(current));
				continue;
			}
			if (current.LocalName.Equals(StringDecoder2.GetString(1581094544), StringComparison.OrdinalIgnoreCase))
			{
				node.SetSections(PdfHelpers.ParseElements(current.ChildNodes));
				continue;
			}
			if (current.LocalName.Equals(StringDecoder2.GetString(1580953257), StringComparison.OrdinalIgnoreCase))
			{
				node.SetBlocks(PdfHelpers.ParseItems(current.ChildNodes));
			}
		}
	}

	/// <summary>
	/// Maps the attribute value, ignoring case, to one of three AlignmentMode values; any other
	/// value leaves the mode as it was.
	/// </summary>
	private static void ApplyMode(ShapeHyperlink node, global::System.Xml.XmlAttribute attr)
	{
		if (attr.Value.Equals(StringDecoder2.GetString(1581206396), StringComparison.OrdinalIgnoreCase))
		{
			node.SetMode(AlignmentMode.Left);
			return;
		}
		if (attr.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
		{
			node.SetMode(AlignmentMode.Center);
			return;
		}
		if (attr.Value.Equals(StringDecoder2.GetString(1580251172), StringComparison.OrdinalIgnoreCase))
		{
			node.SetMode(AlignmentMode.Right);
		}
	}

	private static void ApplyAlignment(ShapeHyperlink node, global::System.Xml.XmlAttribute attr)
	{
		if (attr.Value.Equals(StringDecoder2.GetString(1580251167), StringComparison.OrdinalIgnoreCase))
		{
			node.SetAlignment(ItemKind4.Top);
			return;
		}
		// Uses the same lookup key as the centre value in ApplyMode, so one spelling serves both
		// attributes.
		if (attr.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
		{
			node.SetAlignment(ItemKind4.Center);
			return;
		}
		if (attr.Value.Equals(StringDecoder2.GetString(1580251147), StringComparison.OrdinalIgnoreCase))
		{
			node.SetAlignment(ItemKind4.Bottom);
		}
	}

	private static void ReadAttributes(global::System.Xml.XmlNode node, ShapeHyperlink attributes)
	{
		// Each attribute name is matched ignoring case. Numeric values go through TryParse, so a
		// malformed or out-of-range value is skipped and the property keeps its earlier value
		// instead of raising an error.
		foreach (global::System.Xml.XmlAttribute current in node.Attributes)
		{
			if (current.LocalName.Equals(StringDecoder2.GetString(1580949555), StringComparison.OrdinalIgnoreCase))
			{
				if (uint.TryParse(current.Value, out var result))
				{
					attributes.SetShapeId(result);
				}
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580951878), StringComparison.OrdinalIgnoreCase))
			{
				if (uint.TryParse(current.Value, out var result2))
				{
					attributes.SetStartSlide(result2);
				}
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580231431), StringComparison.OrdinalIgnoreCase))
			{
				if (uint.TryParse(current.Value, out var result3))
				{
					attributes.SetEndSlide(result3);
				}
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580949973), StringComparison.OrdinalIgnoreCase))
			{
				attributes.SetTitle(current.Value);
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580722739), StringComparison.OrdinalIgnoreCase))
			{
				attributes.SetLabel(current.Value);
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580949914), StringComparison.OrdinalIgnoreCase))
			{
				// bool.TryParse accepts only true or false, in any case and with surrounding
				// spaces; anything else leaves Enabled unset.
				if (bool.TryParse(current.Value, out var result4))
				{
					attributes.SetEnabled(result4);
				}
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580952958), StringComparison.OrdinalIgnoreCase))
			{
				attributes.SetCategory(current.Value);
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580953277), StringComparison.OrdinalIgnoreCase))
			{
				if (uint.TryParse(current.Value, out var result5))
				{
					attributes.SetPriority(result5);
				}
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1581119378), StringComparison.OrdinalIgnoreCase))
			{
				// Width allows only digits and a decimal point in the invariant culture: "12.5"
				// gives 12.5, while "-3", " 4" or "1,000" fail and are ignored.
				if (double.TryParse(current.Value, global::System.Globalization.NumberStyles.AllowDecimalPoint, global::System.Globalization.CultureInfo.InvariantCulture, out var result6))
				{
					attributes.SetWidth(result6);
				}
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1581205709), StringComparison.OrdinalIgnoreCase))
			{
				ApplyMode(attributes, current);
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580951885), StringComparison.OrdinalIgnoreCase))
			{
				ApplyAlignment(attributes, current);
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580950488), StringComparison.OrdinalIgnoreCase))
			{
				// Offsets also allow a leading sign and surrounding spaces, so " -2.5 " parses to
				// -2.5.
				if (double.TryParse(current.Value, global::System.Globalization.NumberStyles.AllowDecimalPoint | global::System.Globalization.NumberStyles.AllowLeadingSign | global::System.Globalization.NumberStyles.AllowLeadingWhite | global::System.Globalization.NumberStyles.AllowTrailingWhite, global::System.Globalization.CultureInfo.InvariantCulture, out var result7))
				{
					attributes.SetOffsetX(result7);
				}
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1581200229), StringComparison.OrdinalIgnoreCase))
			{
				if (double.TryParse(current.Value, global::System.Globalization.NumberStyles.AllowDecimalPoint | global::System.Globalization.NumberStyles.AllowLeadingSign | global::System.Globalization.NumberStyles.AllowLeadingWhite | global::System.Globalization.NumberStyles.AllowTrailingWhite, global::System.Globalization.CultureInfo.InvariantCulture, out var result8))
				{
					attributes.SetOffsetY(result8);
				}
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580950478), StringComparison.OrdinalIgnoreCase))
			{
				attributes.SetFormat(current.Value);
			}
			else if (current.LocalName.Equals(StringDecoder2.GetString(1580593946), StringComparison.OrdinalIgnoreCase) && int.TryParse(current.Value, out var result9))
			{
				// Depth uses int.TryParse with current-culture defaults, so unlike the uint fields
				// it accepts a sign and may be negative.
				attributes.SetDepth(result9);
			}
		}
	}
}
internal sealed class ActionEnumConverter : EnumNameConverter
{
	/// <summary>
	/// Upper-cases the input with the current culture before comparing, so matching ignores case.
	/// Text matching none of the eight keys throws ArgumentException, and null text throws from
	/// ToUpper.
	/// </summary>
	protected override Enum ParseEnumCore(string text)
	{
		string upper = text.ToUpper();
		if (upper == StringDecoder2.GetString(1580886230))
		{
			return PageJumpKind.NoJump;
		}
		if (upper == StringDecoder2.GetString(1580886245))
		{
			return PageJumpKind.NextPage;
		}
		if (upper == StringDecoder2.GetString(1580886155))
		{
			return PageJumpKind.PreviousPage;
		}
		if (upper == StringDecoder2.GetString(1580886164))
		{
			return PageJumpKind.FirstPage;
		}
		if (upper == StringDecoder2.GetString(1580886266))
		{
			return PageJumpKind.LastPage;
		}
		if (upper == StringDecoder2.GetString(1580886180))
		{
			return PageJumpKind.LastSlideViewed;
		}
		if (upper == StringDecoder2.GetString(1580886194))
		{
			return PageJumpKind.EndShow;
		}
		if (upper == StringDecoder2.GetString(1580886848))
		{
			return PageJumpKind.PageNum;
		}
		throw new ArgumentException();
	}

	/// <summary>
	/// Casting through object requires a boxed PageJumpKind, otherwise the cast throws
	/// InvalidCastException; a value outside the eight named members throws ArgumentException.
	/// </summary>
	protected override string __nba0db3d1eacd8c1b9124896b(Enum value)
	{
		return (PageJumpKind)(object)value switch
		{
			PageJumpKind.NoJump => StringDecoder2.GetString(1580886870), 
			PageJumpKind.NextPage => StringDecoder2.GetString(1580290888), 
			PageJumpKind.PreviousPage => StringDecoder2.GetString(1580886885), 
			PageJumpKind.FirstPage => StringDecoder2.GetString(1580290926), 
			PageJumpKind.LastPage => StringDecoder2.GetString(1580290942), 
			PageJumpKind.LastSlideViewed => StringDecoder2.GetString(1580886902), 
			PageJumpKind.EndShow => StringDecoder2.GetString(1580886812), 
			PageJumpKind.PageNum => StringDecoder2.GetString(1580886802), 
			_ => throw new ArgumentException(), 
		};
	}
}
/// <summary>
/// Two static dictionaries give lookups in both directions over the entries from StringTable7 and
/// are filled once, on first use.
/// </summary>
internal sealed class ActionCodeTable : BaseMap
{
	private static readonly Dictionary<int, string> namesById = new Dictionary<int, string>();

	private static readonly Dictionary<string, int> idsByName = new Dictionary<string, int>();

	/// <summary>
	/// The initialized flag is checked again under a lock, so only one thread fills the
	/// dictionaries.
	/// </summary>
	private static volatile bool initialized = false;

	/// <summary>
	/// Runs under the lock taken by either lookup method. Each entry yields an int and a name; the
	/// int is written out as decimal text and re-read with PdfUtility.ParseOctal to form the key.
	/// Dictionary.Add throws on a repeated key or name, so entries must be unique in both
	/// directions.
	/// </summary>
	private static void Initialize()
	{
		string[] array = StringTable7.GetStrings();
		for (int i = 0; i < array.Length; i++)
		{
			TableEntry entry = new TableEntry(array[i]);
			int num = entry.cqlh();
			int key = PdfUtility.ParseOctal(num.ToString());
			string value = entry.cqlf();
			namesById.Add(key, value);
			idsByName.Add(value, key);
		}
		// Set only after both dictionaries are complete; because the field is volatile, a thread
		// that sees true without the lock also sees the filled dictionaries.
		initialized = true;
	}

	internal override ImageFormat2 Kind => ImageFormat2.FontFlagNonAntialias;

	/// <summary>
	/// The unlocked test skips the lock once the table is filled, and the second test inside the
	/// lock stops a thread that waited from filling it again.
	/// </summary>
	public override string __nfec7cf153d2d653f908ac3b3(int value)
	{
		if (!initialized)
		{
			lock (namesById)
			{
				if (!initialized)
				{
					Initialize();
				}
			}
		}
		// An id not in the table yields string.Empty instead of throwing.
		if (namesById.ContainsKey(value))
		{
			return namesById[value];
		}
		return string.Empty;
	}

	public override int GetId(string value)
	{
		if (!initialized)
		{
			lock (namesById)
			{
				if (!initialized)
				{
					Initialize();
				}
			}
		}
		// A name not in the table yields 0; names are matched with the dictionary's default
		// case-sensitive comparison.
		if (idsByName.ContainsKey(value))
		{
			return idsByName[value];
		}
		return 0;
	}
}
/// <summary>
/// Loads its content from an image file at construction and then exposes one named stream from it.
/// </summary>
internal sealed class EmbeddedView : BaseItemResolver
{
	public EmbeddedView(DocumentContext dPart, string blockImagePath)
		: base(dPart)
	{
		// Creates a PNG stream filter and turns the path, through PdfUtility.ToByteArray and a PNG
		// object's transform, into a byte array; the filter and a MemoryStream over those bytes
		// then go to the object that __n4f75e3a1f49340b3f262d0dc returns.
		IStreamFilter2 imgReader = ResultFactory3.CreateByKind(ObjectKind3.Png);
		byte[] bytes = ObjectFactory8.Create(ObjectKind3.Png).__n05e90b80aeaa85553735c909(PdfUtility.ToByteArray(blockImagePath));
		__n4f75e3a1f49340b3f262d0dc().__nf3c2f16d2017e273fd2cbc9a(imgReader, this, new System.IO.MemoryStream(bytes));
	}

	/// <summary>
	/// Returns the stream for one fixed key when it is present and null otherwise; the key is
	/// looked up once to test and once to fetch.
	/// </summary>
	public PdfStream GetNamedView()
	{
		if (__n85f42c72184f5789bbd55058(StringDecoder2.GetString(1581160884)))
		{
			return __nae9f593968630850d909212d(StringDecoder2.GetString(1581160884)).__n3cb160a7f0c67a3fc8b21e15();
		}
		return null;
	}
}
/// <summary>
/// Both setters are private, so the values are fixed once constructed; a default instance holds two
/// nulls.
/// </summary>
internal struct StringPair
{
	private string first;
	private string second;
	
	internal string GetFirst()
	{
		return first;
	}
	
	private void SetFirst(string value)
	{
		first = value;
	}

	internal string GetSecond()
	{
		return second;
	}

	private void SetSecond(string value)
	{
		second = value;
	}

	public StringPair(string id, string rId)
	{
		SetFirst(id);
		SetSecond(rId);
	}
	
	/// <summary>
	/// Lets callers write var (id, rId) = pair.
	/// </summary>
	public void Deconstruct(out string id, out string rId)
	{
		id = GetFirst();
		rId = GetSecond();
	}
}
internal sealed class PropertyChangedObservable
{
	public static ISubscribable<bwi<global::System.ComponentModel.PropertyChangedEventArgs>> ObservePropertyChanged(global::System.ComponentModel.INotifyPropertyChanged value)
	{
		return new PropertyChangedSource(value);
	}

	private sealed class PropertyChangedSource : ISubscribable<bwi<global::System.ComponentModel.PropertyChangedEventArgs>>
	{
		private global::System.ComponentModel.INotifyPropertyChanged source;

		public PropertyChangedSource(global::System.ComponentModel.INotifyPropertyChanged value)
		{
			source = value;
		}

		/// <summary>
		/// Each call attaches its own handler, which wraps sender and args into one bwi value for
		/// the observer. Disposing the returned scope removes that same handler and leaves other
		/// subscriptions attached. Until then the source keeps the observer reachable through the
		/// handler.
		/// </summary>
		public IDisposable Subscribe(IValueObserver<bwi<global::System.ComponentModel.PropertyChangedEventArgs>> observer)
		{
			global::System.ComponentModel.PropertyChangedEventHandler handler = delegate(object sender, global::System.ComponentModel.PropertyChangedEventArgs args)
			{
				observer.__n530f44cd1b8b7dceeab6275b(new bwi<global::System.ComponentModel.PropertyChangedEventArgs>(sender, args));
			};
			source.PropertyChanged += handler;
			return Disposables.CreateScope(delegate
			{
				source.PropertyChanged -= handler;
			});
		}
	}
}
internal sealed class CeilingFunction : PathElement
{
	public override int GetSize()
	{
		return 1;
	}

	/// <summary>
	/// Only the first argument is read. A null value throws LabelledItem, and the value must be a
	/// boxed double, since unboxing a boxed int or decimal as double throws InvalidCastException.
	/// Math.Ceiling rounds toward positive infinity: 2.1 gives 3 and -2.1 gives -2.
	/// </summary>
	public override Value2 __nd0d7b404abbf63b4c5e09b78(Value2[] arguments, ScopeContext context)
	{
		object obj = arguments[0].GetRawValue();
		if (obj == null)
		{
			throw new LabelledItem(StringDecoder2.GetString(1579523130));
		}
		return NumberFactory.dedz(System.Math.Ceiling((double)obj));
	}
}
internal sealed class ControlRegistry
{
	public static ControlRegistry Create()
	{
		return new ControlRegistry();
	}

	/// <summary>
	/// Builds a new list of sixteen fresh instances on every call, in the order shown, so a caller
	/// may change its own list without affecting others.
	/// </summary>
	public IList<HttpMessageHandler> GetItems()
	{
		return new List<HttpMessageHandler>
		{
			new SizeValueHandler(),
			new RwdRule(),
			new ObjectNodeConverter(),
			new BoolValueSerializer(),
			new PointsArraySerializer(),
			new abhr(),
			new UrhSymbolRule(),
			new PointConverter(),
			new PointValueConverter(),
			new ShapeSerializer(),
			new WfcHandler(),
			new ComponentSerializer(),
			new ElementFactory4(),
			new ShapeConverter(),
			new ElementWriter3(),
			new AnnotationSerializer()
		};
	}
}
