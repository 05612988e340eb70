/*
 * Builds a document as text in one shared output buffer: callers append pieces through the render
 * and append methods, which write StringTable5 strings and formatted values into output, and
 * BuildDocument then wraps the text gathered so far between a fixed prefix and suffix. List
 * definitions are built once into listBuffer and replayed on later calls. The numbering counter
 * registers entries and returns ids that are written inline, and orderedLevels and bulletLevels
 * record which list levels were set up. AppendLayoutBlock and RenderChangeEvent share indentLevel:
 * each passes it on and then decrements it. The overrides at the end expose fields and methods to
 * the id-based dispatch inherited from MemberAccessor.
 */
using System;

sealed partial class MarkupRenderer : MemberAccessor {
	/// <summary>
	/// Holds the change events that RenderChangeEvent received as non-inline, in arrival order;
	/// inline changes are not stored.
	/// </summary>
	public ElementList3<object> entries;
	/// <summary>
	/// Issues the integer ids written after list definitions and change entries; every call here
	/// passes null as the third argument to Register.
	/// </summary>
	public Counter numbering;
	public ElementStyleState options;
	/// <summary>
	/// Level numbers registered by RenderList for the ordered branch; bulletLevels below does the
	/// same for the bullet branch.
	/// </summary>
	public ElementList3<int> orderedLevels;
	public ElementList3<int> bulletLevels;
	/// <summary>
	/// Holds the last text stored by ConvertAndStore and set through SetField, and is read back by
	/// GetCurrentText.
	/// </summary>
	public string currentText;
	/// <summary>
	/// Stays null until the first RenderList call builds it; after that, RenderList appends the
	/// same text again without registering new ids.
	/// </summary>
	public TextBuilderWrapper listBuffer;
	public int indentLevel;
	public TextBuilderWrapper output;
	/// <summary>
	/// Set by RenderHyperlink when a band reports a link, and cleared by FinishRender and by
	/// Initialize.
	/// </summary>
	public bool needsRebuild;
	public MarkupRenderer()
	{
		Initialize(this);
	}

	/// <summary>
	/// Assigns every field and creates fresh collections and buffers. listBuffer and currentText
	/// start null, so the first RenderList call builds its buffer from scratch.
	/// </summary>
	protected static void Initialize(MarkupRenderer renderer)
	{
		renderer.needsRebuild = false;
		// Starting value that AppendLayoutBlock and RenderChangeEvent count down from, one step
		// per call.
		renderer.indentLevel = 251657216;
		renderer.listBuffer = default(TextBuilderWrapper);
		renderer.currentText = default(string);
		renderer.entries = new ElementList3<object>();
		renderer.output = new TextBuilderWrapper();
		renderer.numbering = new Counter();
		renderer.options = new ElementStyleState();
		renderer.orderedLevels = new ElementList3<int>();
		renderer.bulletLevels = new ElementList3<int>();
	}
	/// <summary>
	/// When the state's Name equals one looked-up string, returns a fixed replacement label;
	/// otherwise returns the state's own FormatLabel result.
	/// </summary>
	public static string ResolveLabel(SaveState state)
	{
		SaveState saveState = state;
		if (saveState.Name == StringTable5.Lookup(-843728498))
		{
			return StringTable5.Lookup(-844740210);
		}
		return saveState.FormatLabel();
	}

	/// <summary>
	/// Scales by 20 and by DoubleComparer.PixelsPerPoint, then rounds up. With a factor of 1, an
	/// input of 1.5 gives 30, while 1.51 gives 30.2, which rounds up to 31.
	/// </summary>
	public static int ToCeilingUnits(double value)
	{
		return (int)Math.Ceiling(value * 20 * DoubleComparer.PixelsPerPoint);
	}

	/// <summary>
	/// Converts the value once and both returns the text and keeps it in currentText for
	/// GetCurrentText.
	/// </summary>
	public string ConvertAndStore(object value)
	{
		string result = default(string);
		MarkupRenderer renderer = this;
		string converted = ValueConverter2.ToText(value);
		string valueString = converted;
		result = valueString;
		renderer.currentText = converted;
		return result;
	}

	public string GetCurrentText()
	{
		return this.currentText;
	}

	/// <summary>
	/// Writes a page-layout block. Each size and margin is multiplied by 20 and rounded before
	/// conversion to text, and several pieces end with the same shared closing string as other
	/// writers in this class.
	/// </summary>
	public void RenderHeader(Dimensions3 dimensions, PageCache cache)
	{
		// Written only for sections that are not Hidden; the matching closing string is appended
		// at the end of the method.
		if (!dimensions.Hidden)
		{
			output.Builder.Append(StringTable5.Lookup(-843717029));
		}
		output.Builder.Append(StringTable5.Lookup(-843717016));
		// One column or fewer writes neither a column count nor a gutter. For example, Columns 2
		// with Gutter 0.5 writes 2 and then Round(10).
		if (dimensions.Columns > 1)
		{
			output.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(StringTable5.Lookup(-843717113), ValueConverter2.ToText(dimensions.Columns))));
			TextBuilderWrapper target = output;
			string text = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843717103), ValueConverter2.ToText(Equality.Round(dimensions.Gutter * 20))), StringTable5.Lookup(-843720722));
			target.Builder.Append(ObjectFormatter.Format(text));
		}
		output.Builder.Append(StringTable5.Lookup(-843717073));
		string spaceString = string.Empty;
		// The extra string goes in only when Weight is strictly greater than Offset, for example
		// 842 against 595; equal values leave it empty.
		if (dimensions.Weight > dimensions.Offset)
		{
			spaceString = StringTable5.Lookup(-843716916);
		}
		TextBuilderWrapper target2 = output;
		// Example: a Weight of 612 gives 612 * 20 = 12240.
		string text3 = ValueConverter2.Concat(StringTable5.Lookup(-843716896), ValueConverter2.ToText(Equality.Round(dimensions.Weight * 20)));
		target2.Builder.Append(ObjectFormatter.Format(text3));
		TextBuilderWrapper target3 = output;
		// Example: an Offset of 792 gives 792 * 20 = 15840.
		string text4 = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843716868), ValueConverter2.ToText(Equality.Round(dimensions.Offset * 20))), StringTable5.Lookup(-844745277)), spaceString), StringTable5.Lookup(-844706391));
		target3.Builder.Append(ObjectFormatter.Format(text4));
		TextBuilderWrapper target4 = output;
		// The four margins come from the Get methods rather than from fields, and use the same
		// factor of 20.
		string text5 = ValueConverter2.Concat(StringTable5.Lookup(-843716978), ValueConverter2.ToText(Equality.Round(dimensions.GetTop() * 20)));
		target4.Builder.Append(ObjectFormatter.Format(text5));
		TextBuilderWrapper target5 = output;
		string text6 = ValueConverter2.Concat(StringTable5.Lookup(-843716953), ValueConverter2.ToText(Equality.Round(dimensions.GetRight() * 20)));
		target5.Builder.Append(ObjectFormatter.Format(text6));
		TextBuilderWrapper target6 = output;
		string text7 = ValueConverter2.Concat(StringTable5.Lookup(-843716939), ValueConverter2.ToText(Equality.Round(dimensions.GetBottom() * 20)));
		target6.Builder.Append(ObjectFormatter.Format(text7));
		TextBuilderWrapper target7 = output;
		string text8 = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843716798), ValueConverter2.ToText(Equality.Round(dimensions.GetLeft() * 20))), StringTable5.Lookup(-843720722));
		target7.Builder.Append(ObjectFormatter.Format(text8));
		output.Builder.Append(StringTable5.Lookup(-843716783));
		if (!dimensions.Hidden)
		{
			output.Builder.Append(StringTable5.Lookup(-843716753));
		}
	}

	public void RenderList(PropertyBag2 flags)
	{
		// Replays the cached definitions. Ids are not registered again and the level lists do not
		// grow, so repeated calls stay consistent with the first.
		if (listBuffer != null)
		{
			output.Builder.Append(ObjectFormatter.Format(listBuffer));
			return;
		}
		listBuffer = new TextBuilderWrapper();
		// The ordered branch adds level 1 whenever IsFocusable is set and level 2 only when
		// IsActive is set. When IsVisible is set it adds one more level, numbered 3 after level 2
		// or 2 without it; IsActive false with IsVisible true therefore gives levels 1 and 2.
		if (flags.IsFocusable)
		{
			listBuffer.Builder.Append(StringTable5.Lookup(-843716742));
			TextBuilderWrapper target = listBuffer;
			int id = numbering.Register(StringTable5.Lookup(-843716810), StringTable5.Lookup(-843716731), default(string));
			target.Builder.Append(ObjectFormatter.Format(id));
			listBuffer.Builder.Append(StringTable5.Lookup(-843720722));
			orderedLevels.Add(1);
			int num = 2;
			if (flags.IsActive)
			{
				listBuffer.Builder.Append(StringTable5.Lookup(-843716717));
				TextBuilderWrapper target2 = listBuffer;
				int id2 = numbering.Register(StringTable5.Lookup(-843716810), StringTable5.Lookup(-843718591), default(string));
				target2.Builder.Append(ObjectFormatter.Format(id2));
				listBuffer.Builder.Append(StringTable5.Lookup(-843720722));
				orderedLevels.Add(2);
				num = 3;
			}
			if (flags.IsVisible)
			{
				listBuffer.Builder.Append(StringTable5.Lookup(-843718561));
				TextBuilderWrapper target3 = listBuffer;
				// The label for this level is built by placing the level number between two
				// looked-up strings.
				int id3 = numbering.Register(StringTable5.Lookup(-843716810), StringTable5.Lookup(-844726190) + ValueConverter2.ToText(num) + StringTable5.Lookup(-844711502), default(string));
				target3.Builder.Append(ObjectFormatter.Format(id3));
				listBuffer.Builder.Append(StringTable5.Lookup(-843720722));
				orderedLevels.Add(num);
			}
		}
		// Runs whether or not IsFocusable is set, and mirrors the ordered branch with its own
		// flags, strings and bulletLevels.
		if (flags.IsChecked)
		{
			listBuffer.Builder.Append(StringTable5.Lookup(-843718642));
			TextBuilderWrapper target4 = listBuffer;
			int id4 = numbering.Register(StringTable5.Lookup(-843718598), StringTable5.Lookup(-843718519), default(string));
			target4.Builder.Append(ObjectFormatter.Format(id4));
			listBuffer.Builder.Append(StringTable5.Lookup(-843720722));
			bulletLevels.Add(1);
			int num2 = 2;
			if (flags.IsSelected)
			{
				listBuffer.Builder.Append(StringTable5.Lookup(-843718489));
				TextBuilderWrapper target5 = listBuffer;
				int id5 = numbering.Register(StringTable5.Lookup(-843718598), StringTable5.Lookup(-843718315), default(string));
				target5.Builder.Append(ObjectFormatter.Format(id5));
				listBuffer.Builder.Append(StringTable5.Lookup(-843720722));
				bulletLevels.Add(2);
				num2 = 3;
			}
			if (flags.IsHovered)
			{
				listBuffer.Builder.Append(StringTable5.Lookup(-843718301));
				TextBuilderWrapper target6 = listBuffer;
				int id6 = numbering.Register(StringTable5.Lookup(-843718598), StringTable5.Lookup(-844726171) + ValueConverter2.ToText(num2) + StringTable5.Lookup(-844711502), default(string));
				target6.Builder.Append(ObjectFormatter.Format(id6));
				listBuffer.Builder.Append(StringTable5.Lookup(-843720722));
				bulletLevels.Add(num2);
			}
		}
		// Appends the freshly built definitions once here; the buffer stays in listBuffer for the
		// replay path above.
		output.Builder.Append(ObjectFormatter.Format(listBuffer));
	}

	/// <summary>
	/// Formats the block at origin 0,0 with its size, content and the current indentLevel, then
	/// lowers indentLevel by one so the next block or change gets a different value.
	/// </summary>
	public void AppendLayoutBlock(BlockNode block)
	{
		TextBuilderWrapper target = output;
		string text = ShapeFormatter.FormatBlock(0d, 0d, block.Weight, block.Offset, block.Content, indentLevel);
		target.Builder.Append(ObjectFormatter.Format(text));
		indentLevel--;
	}

	/// <summary>
	/// Hands output to TimingFormatter and then clears the flag that RenderHyperlink may have set.
	/// </summary>
	public void FinishRender(Staff staff)
	{
		TimingFormatter.WriteNoteBlock(staff, output);
		needsRebuild = false;
	}

	/// <summary>
	/// Wraps the serialized block between two fixed strings. The extent is built from default
	/// values with Length set to 1 before SerializeBlock reads it.
	/// </summary>
	public void AppendSerializedBlock(BlockNode block)
	{
		output.Builder.Append(StringTable5.Lookup(-843718382));
		ExtentGroup extent = new ExtentGroup(default(Block), default(PriceBand));
		extent.Length = 1d;
		TextBuilderWrapper target = output;
		string text = ContentSerializer.SerializeBlock(extent, true, block);
		target.Builder.Append(ObjectFormatter.Format(text));
		output.Builder.Append(StringTable5.Lookup(-843718362));
	}

	/// <summary>
	/// Writes one opening string and then renders the staff's children starting at level 1.
	/// </summary>
	public void RenderChildren(Staff staff)
	{
		output.Builder.Append(StringTable5.Lookup(-843718359));
		RenderChildNodes(staff, 1);
	}

	public void AppendHeaderMarker()
	{
		TextBuilderWrapper target = output;
		string text = TimingFormatter.OpeningTag();
		target.Builder.Append(ObjectFormatter.Format(text));
	}

	public void AppendFooterMarker()
	{
		TextBuilderWrapper target = output;
		string text = TimingFormatter.ClosingTag();
		target.Builder.Append(ObjectFormatter.Format(text));
	}

	/// <summary>
	/// Sets needsRebuild only when the band reports a link. It then writes an opening string, the
	/// descriptor from TimingFormatter, the inline content and a closing string; the flag stays set
	/// until FinishRender or Initialize clears it.
	/// </summary>
	public void RenderHyperlink(PriceBand link)
	{
		if (link.HasLink())
		{
			needsRebuild = true;
		}
		output.Builder.Append(StringTable5.Lookup(-843718342));
		TextBuilderWrapper target = output;
		TextBuilderWrapper descriptor = TimingFormatter.BuildDescriptor(link);
		target.Builder.Append(ObjectFormatter.Format(descriptor));
		RenderInline(link);
		output.Builder.Append(StringTable5.Lookup(-843718195));
	}

	/// <summary>
	/// Passes this renderer along with output, so the serializer can write into the same buffer and
	/// reach this instance.
	/// </summary>
	public void RenderInline(PriceBand item)
	{
		ContentSerializer.WriteInline(item, output, this);
	}

	/// <summary>
	/// Joins a fixed prefix made of many table entries, the whole output so far and a suffix.
	/// Output is not cleared, so a second call returns everything again plus anything appended
	/// since.
	/// </summary>
	public string BuildDocument()
	{
		string generatorSpan = StringTable5.Lookup(-843718177) + StringTable5.Lookup(-843718255) + StringTable5.Lookup(-843718221) + StringTable5.Lookup(-843718022) + StringTable5.Lookup(-843718121) + StringTable5.Lookup(-843717944) + StringTable5.Lookup(-843717915) + StringTable5.Lookup(-843717981) + StringTable5.Lookup(-844728615) + StringTable5.Lookup(-843717777) + StringTable5.Lookup(-843717763) + StringTable5.Lookup(-843717828) + StringTable5.Lookup(-845108792) + StringTable5.Lookup(-843717633) + StringTable5.Lookup(-845108811) + StringTable5.Lookup(-843717748) + StringTable5.Lookup(-844735647) + StringTable5.Lookup(-843715512) + StringTable5.Lookup(-843715484) + StringTable5.Lookup(-843715559) + StringTable5.Lookup(-843715531) + StringTable5.Lookup(-843715350) + StringTable5.Lookup(-843715452) + StringTable5.Lookup(-843715261) + StringTable5.Lookup(-843715233) + StringTable5.Lookup(-843715289) + StringTable5.Lookup(-843715277) + StringTable5.Lookup(-843715075) + StringTable5.Lookup(-843715191) + StringTable5.Lookup(-843714994) + StringTable5.Lookup(-843714982) + StringTable5.Lookup(-843715038) + StringTable5.Lookup(-845107458) + StringTable5.Lookup(-843715024) + StringTable5.Lookup(-843714843);
		return generatorSpan + output.Builder.ToString() + StringTable5.Lookup(-843714826);
	}

	public void RenderChangeEvent(ChangeEvent change)
	{
		// Inline changes are formatted straight into output: they are not stored, get no id and
		// leave indentLevel unchanged.
		if (change.IsInline)
		{
			TextBuilderWrapper target = output;
			TextBuilderWrapper formatted = ShapeFormatter.FormatInline(change);
			target.Builder.Append(ObjectFormatter.Format(formatted));
			return;
		}
		// A non-inline change is stored and registered under a label built from its Index and
		// Label. It is then formatted with the returned id and the current indentLevel, which
		// drops by one afterwards.
		entries.Add(change);
		int num = numbering.Register(StringTable5.Lookup(-844732599), StringTable5.Lookup(-843714935) + ValueConverter2.ToText(change.Index) + StringTable5.Lookup(-844757322) + change.Label, default(string));
		TextBuilderWrapper target2 = output;
		TextBuilderWrapper formatted2 = ShapeFormatter.FormatChange(change, num, indentLevel);
		target2.Builder.Append(ObjectFormatter.Format(formatted2));
		indentLevel--;
	}

	/// <summary>
	/// Handles only the indentLevel id here. The cast truncates toward zero, so 3.9 becomes 3; any
	/// other id goes to the base class.
	/// </summary>
	public override double SetNumberField(string name, int id, double value, bool flag)
	{
		int num = id;
		if (num == 416026680)
		{
			indentLevel = (int)value;
			return value;
		}
		return base.SetNumberField(name, id, value, flag);
	}

	/// <summary>
	/// Maps integer ids to fields and returns the value it was given. List fields are unwrapped
	/// from an IAttributeMap2 and the others are cast or converted, so a non-null value of another
	/// type makes the cast throw InvalidCastException. Unknown ids go to the base class.
	/// </summary>
	public override object SetField(string name, int id, object value, bool flag)
	{
		int num = id;
		switch (num)
		{
		case 4393399:
			currentText = ValueConverter2.ToText(value);
			return value;
		case 416026680:
			indentLevel = ValueConverter2.ToInt32(value);
			return value;
		case 684249949:
			orderedLevels = (ElementList3<int>)ElementList3<object>.Unwrap<int>((IAttributeMap2)value);
			return value;
		case 858178776:
			entries = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
			return value;
		case 1066630159:
			bulletLevels = (ElementList3<int>)ElementList3<object>.Unwrap<int>((IAttributeMap2)value);
			return value;
		case 1470794877:
			needsRebuild = ValueConverter2.ToBoolean(value);
			return value;
		case 1092319906:
			output = (TextBuilderWrapper)value;
			return value;
		case 1722965580:
			listBuffer = (TextBuilderWrapper)value;
			return value;
		case 1387312440:
			options = (ElementStyleState)value;
			return value;
		case 1175342673:
			numbering = (Counter)value;
			return value;
		}
		return base.SetField(name, id, value, flag);
	}

	/// <summary>
	/// Field ids return the current value. Every id that InvokeMethod handles returns a new
	/// PropertyAccessor bound to this instance, a looked-up name and that same id. Unknown ids go
	/// to the base class.
	/// </summary>
	public override object GetField(string name, int id, bool option1, bool option2, bool option3)
	{
		int num = id;
		switch (num)
		{
		case 918963578:
			return new PropertyAccessor(this, StringTable5.Lookup(-843739483), 918963578);
		case 1177442722:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714905), 1177442722);
		case 1163045574:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714891), 1163045574);
		case 572282862:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714722), 572282862);
		case 929444661:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714711), 929444661);
		case 275176815:
			return new PropertyAccessor(this, StringTable5.Lookup(-843722324), 275176815);
		case 678661847:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714570), 678661847);
		case 2131834798:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714814), 2131834798);
		case 416026680:
			return indentLevel;
		case 1435117858:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714800), 1435117858);
		case 649581134:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714677), 649581134);
		case 431579994:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714659), 431579994);
		case 1582767503:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714776), 1582767503);
		case 782648943:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714751), 782648943);
		case 4393399:
			return currentText;
		case 684249949:
			return orderedLevels;
		case 1066630159:
			return bulletLevels;
		case 1663206133:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714619), 1663206133);
		case 1470794877:
			return needsRebuild;
		case 1397314022:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714607), 1397314022);
		case 858178776:
			return entries;
		case 1092319906:
			return output;
		case 1722965580:
			return listBuffer;
		case 1387312440:
			return options;
		case 1175342673:
			return numbering;
		}
		return base.GetField(name, id, option1, option2, option3);
	}

	/// <summary>
	/// Only indentLevel is exposed as a number here; the int widens to double without loss.
	/// </summary>
	public override double GetNumberField(string name, int id, bool option1, bool option2)
	{
		int num = id;
		if (num == 416026680)
		{
			return indentLevel;
		}
		return base.GetNumberField(name, id, option1, option2);
	}

	/// <summary>
	/// Takes arguments from args by position and casts them to each method's parameter types.
	/// Methods with results return them, while void ones break out and return null.
	/// </summary>
	public override object InvokeMethod(string name, int id, object[] args)
	{
		int num = id;
		switch (num)
		{
		case 918963578:
			RenderChangeEvent((ChangeEvent)args[0]);
			break;
		case 572282862:
			AppendFooterMarker();
			break;
		case 275176815:
			AppendLayoutBlock((BlockNode)args[0]);
			break;
		case 1177442722:
			return BuildDocument();
		case 678661847:
			RenderHeader((Dimensions3)args[0], (PageCache)args[1]);
			break;
		case 1163045574:
			RenderInline((PriceBand)args[0]);
			break;
		case 649581134:
			return GetCurrentText();
		case 431579994:
			return ConvertAndStore(args[0]);
		case 1582767503:
			AppendSerializedBlock((BlockNode)args[0]);
			break;
		case 782648943:
			RenderHyperlink((PriceBand)args[0]);
			break;
		case 929444661:
			AppendHeaderMarker();
			break;
		case 1435117858:
			RenderChildNodes((Staff)args[0], ValueConverter2.ToInt32(args[1]));
			break;
		case 2131834798:
			RenderChildren((Staff)args[0]);
			break;
		case 1663206133:
			FinishRender((Staff)args[0]);
			break;
		case 1397314022:
			RenderList((PropertyBag2)args[0]);
			break;
		default:
			return base.InvokeMethod(name, id, args);
		}
		return null;
	}

	/// <summary>
	/// Adds ten looked-up names and then lets the base class append its own.
	/// </summary>
	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-843714641));
		names.Add(StringTable5.Lookup(-844730159));
		names.Add(StringTable5.Lookup(-845010413));
		names.Add(StringTable5.Lookup(-843714630));
		names.Add(StringTable5.Lookup(-844165830));
		names.Add(StringTable5.Lookup(-843716513));
		names.Add(StringTable5.Lookup(-843716501));
		names.Add(StringTable5.Lookup(-843716601));
		names.Add(StringTable5.Lookup(-843716591));
		names.Add(StringTable5.Lookup(-844465053));
		base.ListProperties(names);
	}

}
