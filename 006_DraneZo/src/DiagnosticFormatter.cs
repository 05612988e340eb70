/// <summary>
/// Wraps an arbitrary Payload object and turns it into diagnostic text, exposing its members
/// through the id-based dispatch inherited from MemberAccessor. FormatText places a given string
/// among fixed table strings and the DebugFlags footer. FormatDiagnostic picks a text by the option
/// kind and passes it through FormatText. The field, number-field and method overrides route two
/// ids to Payload and four ids to the public methods, and hand every other id to the base class.
/// </summary>
internal sealed class DiagnosticFormatter : MemberAccessor
{
	public object Payload;

	public DiagnosticFormatter()
	{
		Initialize(this);
	}

	protected static void Initialize(DiagnosticFormatter formatter)
	{
	}

	public string FormatText(string text)
	{
		// Output order is three table strings, the text, six table strings, DebugFlags.Footer and
		// then two table strings.
		return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843946560), StringTable5.Lookup(-843947663)), StringTable5.Lookup(-843947556)), text), StringTable5.Lookup(-843947595)), StringTable5.Lookup(-843947438)), StringTable5.Lookup(-843947393)), StringTable5.Lookup(-843947484)), StringTable5.Lookup(-843947327)), StringTable5.Lookup(-843947266)), DebugFlags.Footer), StringTable5.Lookup(-843947381)), StringTable5.Lookup(-843947353));
	}

	public string FormatDiagnostic(CompareOptions2 options)
	{
		// Kind 5 reads six members of Payload by name and id through GetMember, casts each to int,
		// and splices them with DebugFlags.Header into the text. Kinds 1 and 2 build the same
		// fixed text around DebugFlags.Header and use no Payload data. Kinds 3, 4 and any other
		// value throw a wrapped exception whose message begins with the formatted options.
		return options.Kind switch
		{
			5 => FormatText(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843944897), StringTable5.Lookup(-843944744)), StringTable5.Lookup(-843944711)), ValueConverter2.AsString((int)ValueConverter2.GetMember(Payload, StringTable5.Lookup(-844711506), 1028467524, true))), StringTable5.Lookup(-843944821)), StringTable5.Lookup(-843944804)), ValueConverter2.AsString((int)ValueConverter2.GetMember(Payload, StringTable5.Lookup(-845095344), 1315213161, true))), StringTable5.Lookup(-843944786)), StringTable5.Lookup(-843944769)), ValueConverter2.AsString((int)ValueConverter2.GetMember(Payload, StringTable5.Lookup(-844749209), 1963056639, true))), StringTable5.Lookup(-843944639)), StringTable5.Lookup(-843944622)), ValueConverter2.AsString((int)ValueConverter2.GetMember(Payload, StringTable5.Lookup(-843944593), 1527341381, true))), StringTable5.Lookup(-843944578)), StringTable5.Lookup(-843944694)), ValueConverter2.AsString((int)ValueConverter2.GetMember(Payload, StringTable5.Lookup(-843944659), 112158941, true))), StringTable5.Lookup(-843944510)), StringTable5.Lookup(-843944476)), StringTable5.Lookup(-843944454)), ValueConverter2.AsString((int)ValueConverter2.GetMember(Payload, StringTable5.Lookup(-843944553), 1439586474, true))), StringTable5.Lookup(-843944538)), StringTable5.Lookup(-843947341)), DebugFlags.Header), StringTable5.Lookup(-843947185)), StringTable5.Lookup(-843947174)), StringTable5.Lookup(-843947147)), StringTable5.Lookup(-843944526)), StringTable5.Lookup(-843944441)), StringTable5.Lookup(-843947099)), StringTable5.Lookup(-843944393))), 
			1 => FormatText(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843947341), DebugFlags.Header), StringTable5.Lookup(-843947185)), StringTable5.Lookup(-843947174)), StringTable5.Lookup(-843947147)), StringTable5.Lookup(-843947225)), StringTable5.Lookup(-843947048)), StringTable5.Lookup(-843947128)), StringTable5.Lookup(-843947099)), StringTable5.Lookup(-843947073)), StringTable5.Lookup(-843944887)), StringTable5.Lookup(-843944922))), 
			2 => FormatText(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843947341), DebugFlags.Header), StringTable5.Lookup(-843947185)), StringTable5.Lookup(-843947174)), StringTable5.Lookup(-843947147)), StringTable5.Lookup(-843947225)), StringTable5.Lookup(-843947048)), StringTable5.Lookup(-843947128)), StringTable5.Lookup(-843947099)), StringTable5.Lookup(-843947073)), StringTable5.Lookup(-843944887)), StringTable5.Lookup(-843944922))), 
			3 => throw ExceptionWrapper.Wrap(ValueConverter2.Concat(ObjectFormatter.Format(options), StringTable5.Lookup(-844231553))), 
			4 => throw ExceptionWrapper.Wrap(ValueConverter2.Concat(ObjectFormatter.Format(options), StringTable5.Lookup(-844231553))), 
			_ => throw ExceptionWrapper.Wrap(ValueConverter2.Concat(ObjectFormatter.Format(options), StringTable5.Lookup(-844231553))), 
		};
	}

	public object GetPayload()
	{
		return Payload;
	}

	public object SetPayload(object value)
	{
		// Returns the stored value so that InvokeMethod can pass it back as the call result.
		Payload = value;
		return value;
	}

	public override double SetNumberField(string name, int id, double value, bool strict)
	{
		// Ids 1276296589 and 1986548141 both write Payload, the first directly and the second
		// through SetPayload. The double is boxed, so a later GetField returns a boxed double.
		switch (id)
		{
		case 1276296589:
			Payload = value;
			return value;
		case 1986548141:
			SetPayload(value);
			return value;
		default:
			return base.SetNumberField(name, id, value, strict);
		}
	}

	public override object SetField(string name, int id, object value, bool strict)
	{
		switch (id)
		{
		default:
			return base.SetField(name, id, value, strict);
		case 1276296589:
			Payload = value;
			return value;
		case 1986548141:
			SetPayload(value);
			return value;
		}
	}

	public override object GetField(string name, int id, bool strict, bool asMethod, bool throwIfMissing)
	{
		// The four method ids return a PropertyAccessor bound to this object and the same id that
		// InvokeMethod dispatches on; the two Payload ids return the value itself.
		return id switch
		{
			302133878 => new PropertyAccessor(this, StringTable5.Lookup(-843944260), id), 
			589990625 => new PropertyAccessor(this, StringTable5.Lookup(-843715587), id), 
			1857119466 => new PropertyAccessor(this, StringTable5.Lookup(-843944283), id), 
			2026787564 => new PropertyAccessor(this, StringTable5.Lookup(-843947975), id), 
			1276296589 => Payload, 
			1986548141 => GetPayload(), 
			_ => base.GetField(name, id, strict, asMethod, throwIfMissing), 
		};
	}

	public override double GetNumberField(string name, int id, bool strict, bool throwIfMissing)
	{
		return id switch
		{
			1276296589 => ValueConverter2.ToDouble(Payload), 
			1986548141 => ValueConverter2.ToDouble(GetPayload()), 
			_ => base.GetNumberField(name, id, strict, throwIfMissing), 
		};
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		// Each case except 302133878 reads args[0], so the array must hold at least one element.
		// For 589990625 that element must be a CompareOptions2 or the cast throws; 2026787564
		// converts it with AsString.
		switch (id)
		{
		case 302133878:
			return GetPayload();
		case 589990625:
			return FormatDiagnostic((CompareOptions2)args[0]);
		case 1857119466:
			return SetPayload(args[0]);
		case 2026787564:
			return FormatText(ValueConverter2.AsString(args[0]));
		default:
			return base.InvokeMethod(name, id, args);
		}
	}

	public override void ListProperties(ElementList3<string> names)
	{
		// Adds two names ahead of the names the base class lists.
		names.Add(StringTable5.Lookup(-843944109));
		names.Add(StringTable5.Lookup(-843944082));
		base.ListProperties(names);
	}
}
