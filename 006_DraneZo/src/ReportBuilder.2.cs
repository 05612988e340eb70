/// <summary>
/// Collects name/value entries in a text builder and renders them inside fixed surrounding text.
/// Its methods and the Text field are exposed through the id-based member dispatch of
/// MemberAccessor.
/// </summary>
internal sealed class ReportBuilder : MemberAccessor
{
	public TextBuilderWrapper Text;

	public ReportBuilder()
	{
		Initialize(this);
	}

	protected static void Initialize(ReportBuilder report)
	{
		// Runs from the constructor, so Text holds a wrapper after construction until SetField
		// assigns another value, null included.
		report.Text = new TextBuilderWrapper();
	}

	public void AddEntry(string name, string value)
	{
		// Each entry appends a table string, the formatted name, a separator string, the formatted
		// value and a closing string, with both values passed through ObjectFormatter.Format.
		Text.Builder.Append(StringTable5.Lookup(-843952248)).Append(ObjectFormatter.Format(name));
		Text.Builder.Append(StringTable5.Lookup(-843954111));
		Text.Builder.Append(ObjectFormatter.Format(value));
		Text.Builder.Append(StringTable5.Lookup(-843720722));
	}

	public string ToText()
	{
		// Formats the whole Text once and places it after seven table strings and before one more.
		// Text is not cleared, so repeated calls repeat earlier entries.
		return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-844177456), StringTable5.Lookup(-843954076)), StringTable5.Lookup(-843954004)), StringTable5.Lookup(-843953860)), StringTable5.Lookup(-843953761)), StringTable5.Lookup(-843953547)), StringTable5.Lookup(-843953463)), ObjectFormatter.Format(Text)), StringTable5.Lookup(-843953488));
	}

	public override object SetField(string name, int id, object value, bool strict)
	{
		if (id == 2123518136)
		{
			// The cast throws for a value that is not a TextBuilderWrapper.
			Text = (TextBuilderWrapper)value;
			return value;
		}
		return base.SetField(name, id, value, strict);
	}

	public override object GetField(string name, int id, bool strict, bool asMethod, bool throwIfMissing)
	{
		return id switch
		{
			589990625 => new PropertyAccessor(this, StringTable5.Lookup(-843715587), id), 
			918963578 => new PropertyAccessor(this, StringTable5.Lookup(-843739483), id), 
			2123518136 => Text, 
			_ => base.GetField(name, id, strict, asMethod, throwIfMissing), 
		};
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		switch (id)
		{
		default:
			return base.InvokeMethod(name, id, args);
		case 918963578:
			// Both arguments are converted with AsString, and the call returns null because
			// AddEntry has no result.
			AddEntry(ValueConverter2.AsString(args[0]), ValueConverter2.AsString(args[1]));
			return null;
		case 589990625:
			return ToText();
		}
	}

	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-845004744));
		base.ListProperties(names);
	}
}
