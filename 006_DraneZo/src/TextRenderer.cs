/// <summary>
/// Renders a page into text markup. Initialize creates Body and Styles, and it must run before
/// anything writes to them, because the constructor leaves both null. During rendering,
/// WriteSection, WriteTag, WriteRaw and the start/end writers append to Body, and RegisterStyle
/// adds numbered class entries to Styles. WriteFooter then writes a fixed piece, the Styles text,
/// another fixed piece, Body and a closing piece to Output, in that order. WriteSection uses InList
/// and ListLevel to track list nesting across consecutive sections. GetField, SetField,
/// GetNumberField and InvokeMethod expose the fields and methods to a dynamic caller by numeric id.
/// </summary>
internal class TextRenderer : ObjectProxyBase
{
	/// <summary>
	/// Supplied by the constructor. Only WriteTitle and WriteFooter write to it, so a title lands
	/// ahead of everything the footer emits.
	/// </summary>
	public TextBuilderWrapper Output;
	
	public TextBuilderWrapper Body;
	
	/// <summary>
	/// Collects one entry per RegisterStyle call. It is recreated on each Initialize.
	/// </summary>
	public TextSection Styles;
	
	/// <summary>
	/// Reset to 0 by Initialize and incremented once per RegisterStyle, so the first registered
	/// style is numbered 0, the second 1, and so on.
	/// </summary>
	public int StyleCount;
	
	public bool InList;
	
	/// <summary>
	/// Starts at -1 and then holds the style id of the last list item. It is not reset when a list
	/// is closed.
	/// </summary>
	public int ListLevel;
	
	/// <summary>
	/// In the shown code it is read and written only through GetField and SetField.
	/// </summary>
	public bool Flag;
	
	public TextRenderer(TextBuilderWrapper output) : base(BaseArgs.Default)
	{
		Construct(this, output);
	}
	
	protected static void Construct(TextRenderer renderer, TextBuilderWrapper output)
	{
		ObjectProxyBase.InitializeBase(renderer);
		renderer.Output = output;
		renderer.InList = false;
		renderer.Flag = false;
		renderer.ListLevel = -1;
	}
	
	/// <summary>
	/// Repeats one fixed piece depth times. For example, depth 3 gives three copies, and 0 or a
	/// negative depth gives an empty string.
	/// </summary>
	public static string MakeIndent(int depth)
	{
		string result = string.Empty;
		for (int i = 0; i < depth; i++)
		{
			result = ValueConverter2.Concat(result, StringTable5.Lookup(-844753803));
		}
		return result;
	}
	
	/// <summary>
	/// Concatenates the text of each segment in order. Every element is cast to SegmentNode, so any
	/// other element type throws InvalidCastException.
	/// </summary>
	public static string JoinSegments(ElementList3<object> segments, bool option1, bool option2, bool option3)
	{
		string text = string.Empty;
		for (int i = 0; i < segments.Count; i++)
		{
			SegmentNode segment = (SegmentNode)segments[i];
			text = ValueConverter2.Concat(text, segment.GetText());
		}
		return text;
	}
	
	public static string FormatTag(PriceBand band)
	{
		// A null band yields an empty string. This is the only case where the result is empty,
		// because every non-null band gets the level suffix appended below.
		if (band == null)
		{
			return string.Empty;
		}
		string text = string.Empty;
		if (band.HasRightAnchor())
		{
			text = ValueConverter2.Concat(text, StringTable5.Lookup(-843722099));
		}
		if (band.HasTopAnchor())
		{
			text = ValueConverter2.Concat(text, StringTable5.Lookup(-843722086));
		}
		if (band.HasLeftAnchor())
		{
			text = ValueConverter2.Concat(text, StringTable5.Lookup(-843722058));
		}
		if (band.HasBottomAnchor())
		{
			text = ValueConverter2.Concat(text, StringTable5.Lookup(-843721916));
		}
		// When at least one anchor piece was added, the text is sliced from 0 with an end of
		// text.Length - 1.
		if (text != string.Empty)
		{
			text = TextHelper.Slice(text, 0, new Tolerance<int>(text.Length - 1, true));
		}
		text = ValueConverter2.Concat(text, ValueConverter2.Concat(StringTable5.Lookup(-843721889), ValueConverter2.ToText(band.Level)));
		return text;
	}
	
	public override void OnColor(ColorSpec color)
	{
	}
	
	public virtual void WriteTitle(string title)
	{
		Output.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843721875), title), StringTable5.Lookup(-843721967))));
	}
	
	/// <summary>
	/// Only returns the value between two fixed pieces. Nothing is written to Output or Body.
	/// </summary>
	public virtual string Wrap(string value)
	{
		string text = StringTable5.Lookup(-843721937);
		string text2 = value;
		string text3 = ValueConverter2.Concat(ValueConverter2.Concat(text, text2), StringTable5.Lookup(-843721782));
		return text3;
	}
	
	public override void Initialize(PageCache page)
	{
		Body = new TextBuilderWrapper();
		StyleCount = 0;
		Styles = new TextSection();
	}
	
	public override void WriteFooter(PageCache page)
	{
		Output.Builder.Append(StringTable5.Lookup(-843721760));
		TextBuilderWrapper output = Output;
		string str = Styles.ToText();
		output.Builder.Append(ObjectFormatter.Format(str));
		Output.Builder.Append(StringTable5.Lookup(-843721822));
		Output.Builder.Append(ObjectFormatter.Format(Body));
		Output.Builder.Append(StringTable5.Lookup(-843721799));
	}
	
	public override void OnChange(ChangeEvent change)
	{
	}
	
	public virtual ElementList3<string> CollectFontClasses(object font)
	{
		string[] array = new string[2];
		// The list always starts with these two entries, so the result never has fewer than two
		// classes.
		array[0] = ValueConverter2.Concat(StringTable5.Lookup(-843719598), ValueConverter2.ToText(ValueConverter2.GetNumber(font, StringTable5.Lookup(-844729154), 1280549057, true)));
		array[1] = ValueConverter2.Concat(StringTable5.Lookup(-843719584), ValueConverter2.ToText(ValueConverter2.GetValue(font, StringTable5.Lookup(-844868247), 1266519994, true)));
		ElementList3<string> classes = new ElementList3<string>(array);
		if (FlagTests.IsSet((int)ValueConverter2.GetNumber(font, StringTable5.Lookup(-844747323), 69051697, true)))
		{
			classes.Add(StringTable5.Lookup(-843719556));
		}
		// The colour entry is added only when the value is present and CheckTransparent reports
		// false.
		if (ValueConverter2.GetValue(font, StringTable5.Lookup(-844749415), 1247572323, true) != null && !((ColorSpec)ValueConverter2.GetValue(font, StringTable5.Lookup(-844749415), 1247572323, true)).CheckTransparent())
		{
			classes.Add(ValueConverter2.Concat(StringTable5.Lookup(-844177055), ((ColorSpec)ValueConverter2.GetValue(font, StringTable5.Lookup(-844749415), 1247572323, true)).GetConvertedText()));
		}
		return classes;
	}
	
	public virtual ElementList3<string> CollectClasses(object style)
	{
		ElementList3<string> classes = new ElementList3<string>(new string[0]);
		// The colour class needs a non-null value that is not special. Horizontal alignment adds a
		// class only for Center or Start, and vertical alignment only for Center or End. Any other
		// alignment adds nothing.
		if (ValueConverter2.GetValue(style, StringTable5.Lookup(-845046378), 1842566773, true) != null && !((ColorSpec)ValueConverter2.GetValue(style, StringTable5.Lookup(-845046378), 1842566773, true)).CheckSpecial())
		{
			classes.Add(ValueConverter2.Concat(StringTable5.Lookup(-843719660), ((ColorSpec)ValueConverter2.GetValue(style, StringTable5.Lookup(-845046378), 1842566773, true)).GetConvertedText()));
		}
		if ((Alignment6)ValueConverter2.GetValue(style, StringTable5.Lookup(-844175061), 345866559, true) == Alignment6.Center)
		{
			classes.Add(StringTable5.Lookup(-843719638));
		}
		else if ((Alignment6)ValueConverter2.GetValue(style, StringTable5.Lookup(-844175061), 345866559, true) == Alignment6.Start)
		{
			classes.Add(StringTable5.Lookup(-843719487));
		}
		if ((Alignment6)ValueConverter2.GetValue(style, StringTable5.Lookup(-844174911), 725387117, true) == Alignment6.Center)
		{
			classes.Add(StringTable5.Lookup(-843719463));
		}
		else if ((Alignment6)ValueConverter2.GetValue(style, StringTable5.Lookup(-844174911), 725387117, true) == Alignment6.End)
		{
			classes.Add(StringTable5.Lookup(-843719436));
		}
		// Font classes go last, so each style gets at least the two font entries.
		classes = classes.Concat(CollectFontClasses(ValueConverter2.GetValue(style, StringTable5.Lookup(-844435431), 1372334274, true)));
		return classes;
	}
	
	public override void OnElement(object element)
	{
	}
	
	public override void RegisterStyle(object style, ElementList3<object> elements)
	{
		// The entry name is a fixed prefix plus the current count, so it must be read before the
		// increment. Styles must already exist, which means Initialize has to run first.
		Styles.WriteEntry(ValueConverter2.Concat(StringTable5.Lookup(-843719550), ValueConverter2.ToText(StyleCount)), CollectClasses(style));
		StyleCount++;
	}
	
	/// <summary>
	/// Writes fromLevel - toLevel closing sequences, and each one uses the indent of fromLevel. For
	/// example, going from 3 to 1 writes two closings, both indented with MakeIndent(3). If toLevel
	/// is at or above fromLevel, nothing is written.
	/// </summary>
	public virtual void WriteDedent(int fromLevel, int toLevel)
	{
		string text = MakeIndent(fromLevel);
		for (int i = 0; i < fromLevel - toLevel; i++)
		{
			Body.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843719536), text), StringTable5.Lookup(-843719517)), text), StringTable5.Lookup(-843719536))));
		}
	}
	
	public virtual void WriteChildren(ExtentGroup group)
	{
		// A single child with a single segment writes that entry's text directly. A single child
		// with several segments writes the joined text.
		if (group.Children.Count == 1)
		{
			Block block = group.GetFirstChild();
			if (block.Segments.Count == 1)
			{
				TextBuilderWrapper body = Body;
				body.Builder.Append(ObjectFormatter.Format(block.GetFirstEntry().GetText()));
				return;
			}
			TextBuilderWrapper body2 = Body;
			body2.Builder.Append(ObjectFormatter.Format(JoinSegments(block.Segments, true, false, false)));
		}
		else
		{
			for (int i = 0; i < group.Children.Count; i++)
			{
				Block block2 = (Block)group.Children[i];
				TextBuilderWrapper body3 = Body;
				body3.Builder.Append(ObjectFormatter.Format(JoinSegments(block2.Segments, true, false, false)));
				// Every block that does not end with a space gets one appended, the last block
				// included, so adjacent blocks stay separated.
				if (!block2.EndsWithSpace())
				{
					Body.Builder.Append(' ');
				}
			}
		}
	}
	
	/// <summary>
	/// Assumes the group has a first child that has a first entry, since neither is checked. A
	/// styled first entry makes the section a list item at nesting level scale.Id.
	/// </summary>
	public override void WriteSection(ExtentGroup group)
	{
		if (group.GetFirstChild().GetFirstEntry().HasStyle())
		{
			ScaleNode scale = group.GetFirstChild().GetFirstEntry().Style;
			string str = MakeIndent(scale.Id);
			// Opens a list at the item's indent. A deeper level opens a nested list. A shallower
			// level closes the extra levels through WriteDedent, for example from ListLevel 1 to
			// id 0 one closing. The same level only closes the previous item, because items are
			// never closed at the end of their own section.
			if (!InList)
			{
				Body.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(str, StringTable5.Lookup(-843719499))));
				InList = true;
			}
			else if (ListLevel != scale.Id)
			{
				if (ListLevel < scale.Id)
				{
					Body.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-844753847), str), StringTable5.Lookup(-843719495))));
				}
				else
				{
					WriteDedent(ListLevel, scale.Id);
				}
			}
			else
			{
				Body.Builder.Append(StringTable5.Lookup(-843719536));
			}
			Body.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(str, StringTable5.Lookup(-843719348))));
			ListLevel = scale.Id;
		}
		else if (InList)
		{
			// Leaving a list closes every level from ListLevel down to 0. For example, ListLevel 2
			// writes three closings.
			for (int level = ListLevel; level >= 0; level--)
			{
				Body.Builder.Append(StringTable5.Lookup(-843719536));
				TextBuilderWrapper body = Body;
				string str2 = ValueConverter2.Concat(MakeIndent(level), StringTable5.Lookup(-843719344));
				body.Builder.Append(ObjectFormatter.Format(str2));
			}
			InList = false;
		}
		// The binding flag decides whether the opening piece carries FormatTag of the group's info
		// or is a plain fixed piece.
		if (group.Info.HasBindingFlag())
		{
			Body.Builder.Append(StringTable5.Lookup(-843719325));
			TextBuilderWrapper body = Body;
			body.Builder.Append(ObjectFormatter.Format(FormatTag(group.Info)));
			Body.Builder.Append(StringTable5.Lookup(-844754352));
		}
		else
		{
			Body.Builder.Append(StringTable5.Lookup(-844177487));
		}
		WriteChildren(group);
		Body.Builder.Append(StringTable5.Lookup(-843719310));
		// List items skip the trailing newline because their closing is written later.
		if (group.GetFirstChild().GetFirstEntry().HasStyle())
		{
			return;
		}
		Body.Builder.Append('\n');
	}
	
	public override void OnElements(ElementList3<object> elements)
	{
	}
	
	public override void WriteRaw(string text, object context)
	{
		Body.Builder.Append(StringTable5.Lookup(-843719417));
		Body.Builder.Append(ObjectFormatter.Format(text));
		Body.Builder.Append(StringTable5.Lookup(-844177722));
	}
	
	public override void WriteTag(PriceBand band, object context)
	{
		string value = FormatTag(band);
		string arg = string.Empty;
		// FormatTag returns empty only for a null band, so the plain '>' branch is taken only when
		// band is null.
		if (band != null) band.GetWeight();
		Body.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(StringTable5.Lookup(-843719414), arg)));
		if (value != string.Empty)
		{
			Body.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843719394), value), StringTable5.Lookup(-844754352))));
		}
		else
		{
			Body.Builder.Append('>');
		}
		// Nested content is written only for a non-null band that is not flat and does not hold a
		// single flagged entry. WriteContent receives false as its last argument.
		if (band != null && !band.IsFlat && !band.HasSingleFlaggedEntry())
		{
			Body.Builder.Append(StringTable5.Lookup(-843719377));
			WriteContent(band, context, false);
			Body.Builder.Append(StringTable5.Lookup(-843719372));
		}
	}
	
	/// <summary>
	/// These writers each append one fixed piece to Body.
	/// </summary>
	public override void WriteLineBreak()
	{
		Body.Builder.Append(StringTable5.Lookup(-843719365));
	}
	
	public override void WriteEmphasisStart(Staff staff)
	{
		Body.Builder.Append(StringTable5.Lookup(-843719221));
	}
	
	public override void WriteEmphasisEnd(Staff staff)
	{
		Body.Builder.Append(StringTable5.Lookup(-843719182));
	}
	
	public override void WriteMarkerStart(BindingInfo binding)
	{
		Body.Builder.Append(StringTable5.Lookup(-843719295));
	}
	
	public override void WriteMarkerEnd(BindingInfo binding)
	{
		Body.Builder.Append(StringTable5.Lookup(-843719277));
	}
	
	/// <summary>
	/// Handles only StyleCount and ListLevel and truncates toward zero, for example 2.9 becomes 2.
	/// It returns the value it was given rather than the stored int. Other ids go to the base.
	/// </summary>
	public override double SetNumberField(string name, int id, double value, bool option)
	{
		switch (id)
		{
		case 1154044724:
			StyleCount = (int)value;
			return value;
		case 1333184932:
			ListLevel = (int)value;
			return value;
		default:
			return base.SetNumberField(name, id, value, option);
		}
	}
	
	/// <summary>
	/// Uses the same ids as GetField. Booleans and ints are converted, while Styles, Body and
	/// Output are cast, so a wrong type throws InvalidCastException. The original value is
	/// returned.
	/// </summary>
	public override object SetField(string name, int id, object value, bool option)
	{
		switch (id)
		{
		case 427384849:
			Flag = ValueConverter2.ToBool(value);
			return value;
		case 448854519:
			InList = ValueConverter2.ToBool(value);
			return value;
		case 748558425:
			Styles = (TextSection)value;
			return value;
		case 1333184932:
			ListLevel = ValueConverter2.ToInt(value);
			return value;
		case 1154044724:
			StyleCount = ValueConverter2.ToInt(value);
			return value;
		case 1144665389:
			Body = (TextBuilderWrapper)value;
			return value;
		case 1159107947:
			Output = (TextBuilderWrapper)value;
			return value;
		default:
			return base.SetField(name, id, value, option);
		}
	}
	
	public override object GetField(string name, int id, bool option1, bool option2, bool option3)
	{
		// The ids are split at 748558425 into two switches. Field ids return the current value.
		// Method ids return a PropertyAccessor bound to this object and id, and each of those ids
		// is one that InvokeMethod handles. Any id that neither switch matches goes to the base.
		if (id <= 748558425)
		{
			switch (id)
			{
			case 275176815:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722324), 275176815);
			case 292491470:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719145), 292491470);
			case 424326544:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722368), 424326544);
			case 427384849:
				return Flag;
			case 440087543:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719084), 440087543);
			case 443999276:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722577), 443999276);
			case 448854519:
				return InList;
			case 494762328:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722690), 494762328);
			case 519862306:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719164), 519862306);
			case 533615005:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722139), 533615005);
			case 641354340:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719060), 641354340);
			case 643957535:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722550), 643957535);
			case 652428378:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719260), 652428378);
			case 748558425:
				return Styles;
			}
		}
		else
		{
			switch (id)
			{
			case 913112196:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722738), 913112196);
			case 2090445131:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722713), 2090445131);
			case 1037845334:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722524), 1037845334);
			case 864405661:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722500), 864405661);
			case 1726056979:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722606), 1726056979);
			case 1551070243:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722473), 1551070243);
			case 1838870089:
				return new PropertyAccessor(this, StringTable5.Lookup(-843719235), 1838870089);
			case 1954212302:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722266), 1954212302);
			case 793602689:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722253), 793602689);
			case 1389462038:
				return new PropertyAccessor(this, StringTable5.Lookup(-843722153), 1389462038);
			case 1333184932:
				return ListLevel;
			case 1154044724:
				return StyleCount;
			case 1144665389:
				return Body;
			case 1159107947:
				return Output;
			}
		}
		return base.GetField(name, id, option1, option2, option3);
	}
	
	/// <summary>
	/// Only the two int fields are numeric here, and they are returned widened to double.
	/// </summary>
	public override double GetNumberField(string name, int id, bool option1, bool option2)
	{
		switch (id)
		{
		case 1154044724:
			return StyleCount;
		case 1333184932:
			return ListLevel;
		default:
			return base.GetNumberField(name, id, option1, option2);
		}
	}
	
	public override object InvokeMethod(string name, int id, object[] args)
	{
		// Fifteen ids are dispatched by name through InvokeByName. Six call members directly, with
		// arguments converted from args, which is indexed without a length check. The void members
		// break out and return null.
		switch (id)
		{
		case 275176815:
		case 424326544:
		case 443999276:
		case 494762328:
		case 533615005:
		case 643957535:
		case 793602689:
		case 864405661:
		case 913112196:
		case 1037845334:
		case 1389462038:
		case 1551070243:
		case 1726056979:
		case 1954212302:
		case 2090445131:
			return ValueConverter2.InvokeByName(this, name, args);
		case 292491470:
			WriteTitle(ValueConverter2.ToText(args[0]));
			break;
		case 440087543:
			return CollectClasses(args[0]);
		case 519862306:
			return Wrap(ValueConverter2.ToText(args[0]));
		case 641354340:
			return CollectFontClasses(args[0]);
		case 652428378:
			WriteChildren((ExtentGroup)args[0]);
			break;
		case 1838870089:
			WriteDedent(ValueConverter2.ToInt(args[0]), ValueConverter2.ToInt(args[1]));
			break;
		default:
			return base.InvokeMethod(name, id, args);
		}
		return null;
	}
	
	/// <summary>
	/// Adds seven fixed names before the base class adds its own.
	/// </summary>
	public override void AddStyleNames(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-843719133));
		names.Add(StringTable5.Lookup(-843718969));
		names.Add(StringTable5.Lookup(-843718959));
		names.Add(StringTable5.Lookup(-843718921));
		names.Add(StringTable5.Lookup(-843719039));
		names.Add(StringTable5.Lookup(-843719009));
		names.Add(StringTable5.Lookup(-844750550));
		base.AddStyleNames(names);
	}
}
