/// <summary>
/// Collects numbered lines of text and wraps them in a fixed header and footer to produce one
/// document string. AppendLine grows Lines and advances LineNumber, while BuildDocument reads Lines
/// and Prefix without changing them. The member-id overrides let a dynamic caller read, write or
/// call these same members by integer id. Prefix only takes effect when BuildDocument runs, so it
/// can be set before or after lines are added.
/// </summary>
internal sealed class TextBuilder3 : MemberAccessor
{
    public string Lines;
    public int LineNumber;

    public string Prefix;

    public TextBuilder3()
    {
        // Field defaults are set in Initialize, not in field initializers, so the constructor must
        // call it before the object is used.
        Initialize(this);
    }

    protected static void Initialize(TextBuilder3 builder)
    {
        builder.Prefix = string.Empty;
        // Numbering starts at 1, so the first AppendLine stamps 1 and the second stamps 2.
        builder.LineNumber = 1;
        builder.Lines = string.Empty;
    }

    public void AppendLine(string line)
    {
        TextBuilder3 builder = this;
        // The current LineNumber is inserted twice around the line, and it is read before the
        // increment below, so each fragment carries its own line's number.
        builder.Lines = ValueConverter2.Concat(builder.Lines, ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843933106), line), StringTable5.Lookup(-843933094)), ValueConverter2.ToText(LineNumber)), StringTable5.Lookup(-843936882)), ValueConverter2.ToText(LineNumber)), StringTable5.Lookup(-843720722)));
        LineNumber++;
    }

    public string BuildDocument()
    {
        // Prefix is spliced into the middle of a fixed header, and an empty Prefix leaves only the
        // header fragments joined together.
        string text = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843933080), StringTable5.Lookup(-843945190)), StringTable5.Lookup(-843936189)), StringTable5.Lookup(-844728615)), StringTable5.Lookup(-843717944)), StringTable5.Lookup(-843717915)), StringTable5.Lookup(-843932985)), StringTable5.Lookup(-843944998)), StringTable5.Lookup(-843932960)), StringTable5.Lookup(-843717915)), StringTable5.Lookup(-843932926)), Prefix), StringTable5.Lookup(-843932869)), StringTable5.Lookup(-843945051)), StringTable5.Lookup(-843932715));
        // Only reads fields, so repeated calls give the same text until more lines are appended or
        // Prefix changes.
        text = ValueConverter2.Concat(text, ValueConverter2.Concat(Lines, StringTable5.Lookup(-843930518)));
        text = ValueConverter2.Concat(text, StringTable5.Lookup(-843930502));
        return ValueConverter2.Concat(text, StringTable5.Lookup(-843930276));
    }

    public override double SetNumberField(string memberName, int memberId, double value, bool isInstanceMethod)
    {
        switch (memberId)
        {
            case 768952410:
                // The cast truncates toward zero, so 3.9 stores 3, but the caller gets back the
                // original 3.9.
                LineNumber = (int)value;
                return value;
            default:
                return base.SetNumberField(memberName, memberId, value, isInstanceMethod);
        }
    }

    public override object SetField(string memberName, int memberId, object value, bool isInstanceMethod)
    {
        switch (memberId)
        {
            case 533096692:
                Lines = ValueConverter2.ToText(value);
                return value;
            case 768952410:
                LineNumber = ValueConverter2.ToInt32(value);
                return value;
            case 1246881189:
                Prefix = ValueConverter2.ToText(value);
                return value;
            default:
                return base.SetField(memberName, memberId, value, isInstanceMethod);
        }
    }

    public override object GetField(string memberName, int memberId, bool useCallByRef, bool isInstanceMethod, bool isFunction)
    {
        switch (memberId)
        {
            case 4393399:
                // Ids that name methods return a PropertyAccessor bound to this instance and the
                // same id, not a result; the call itself runs through InvokeMethod.
                return new PropertyAccessor(this, StringTable5.Lookup(-844165830), 4393399);
            case 1971128510:
                return new PropertyAccessor(this, StringTable5.Lookup(-843955960), 1971128510);
            case 533096692:
                return Lines;
            case 1246881189:
                return Prefix;
            case 768952410:
                return LineNumber;
            default:
                return base.GetField(memberName, memberId, useCallByRef, isInstanceMethod, isFunction);
        }
    }

    public override double GetNumberField(string memberName, int memberId, bool useCallByRef, bool isInstanceMethod)
    {
        switch (memberId)
        {
            case 768952410:
                return LineNumber;
            default:
                return base.GetNumberField(memberName, memberId, useCallByRef, isInstanceMethod);
        }
    }

    public override object InvokeMethod(string memberName, int memberId, object[] rest)
    {
        switch (memberId)
        {
            case 4393399:
                return BuildDocument();
            case 1971128510:
                // Only the first argument is used; AppendLine has no result, so this branch ends
                // by returning null.
                AppendLine(ValueConverter2.ToText(rest[0]));
                break;
            default:
                return base.InvokeMethod(memberName, memberId, rest);
        }

        return null;
    }

    public override void ListProperties(ElementList3<string> _params)
    {
        _params.Add(StringTable5.Lookup(-844994159));
        _params.Add(StringTable5.Lookup(-843930262));
        _params.Add(StringTable5.Lookup(-843955566));
        // This type's three names are added before the base class's names.
        base.ListProperties(_params);
    }
}
