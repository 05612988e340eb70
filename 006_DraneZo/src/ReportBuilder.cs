/// <summary>
/// Exposes six report parts as members that are read and written by integer id rather than by name.
/// SetMember casts and stores a value, GetFlags returns it, and both hand any other id to the
/// TreeVisitor base. One extra id makes GetFlags return a TargetMethodBinding on this object, and
/// Invoke with that same id runs BuildReport, so the binding and Invoke must agree on the id. The
/// constructor calls InitializeMembers, so every part holds a fresh default before any access by
/// id.
/// </summary>
internal class ReportBuilder : TreeVisitor
{
    public ReportBuilder() : base(Handle3.None)
    {
        ReportBuilder.InitializeMembers(this);
    }

    /// <summary>
    /// Returns the incoming value unchanged. A value of the wrong type throws InvalidCastException
    /// at the cast. The name and option arguments are used only when the call falls through to the
    /// base.
    /// </summary>
    public override object SetMember(string name, int id, object value, bool option)
    {
        switch (id)
        {
            case 1269257466:
                this.errorPart = (FormatKeyBuilder)value;
                return value;
            case 1262937491:
                this.dynamicPart = (DynamicReportBuilder)value;
                return value;
            case 1103412575:
                this.stampPart = (DynamicStamp)value;
                return value;
            case 1519815392:
                // This member is converted through StringOps.ToBoolean instead of being cast like
                // the others.
                this.isEnabled = StringOps.ToBoolean(value);
                return value;
            case 4848801:
                this.descriptorPart = (ValueHolder7)value;
                return value;
            case 260472329:
                this.contextPart = (TextValueProvider)value;
                return value;
            default:
                return base.SetMember(name, id, value, option);
        }
    }

    /// <summary>
    /// Handles the same six ids as SetMember plus the method id. The three flags only matter for
    /// ids passed on to the base.
    /// </summary>
    public override object GetFlags(string name, int id, bool option1, bool option2, bool option3)
    {
        switch (id)
        {
            case 4848801:
                return this.descriptorPart;
            case 260472329:
                return this.contextPart;
            case 1103412575:
                return this.stampPart;
            case 1262937491:
                return this.dynamicPart;
            case 1269257466:
                return this.errorPart;
            case 1519815392:
                return this.isEnabled;
            case 1852372012:
                // The binding carries this instance and the id, so a later Invoke with that id
                // reaches BuildReport below.
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579365023), 1852372012);
            default:
                return base.GetFlags(name, id, option1, option2, option3);
        }
    }

    public override object Invoke(string name, int id, object[] args)
    {
        if (id == 1852372012)
        {
            // args[0] must be a Strategy, or the cast throws; an empty array throws
            // IndexOutOfRangeException. Any further arguments are ignored.
            return this.BuildReport((Strategy)args[0]);
        }
        return base.Invoke(name, id, args);
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        // Six names are appended before the base adds its own, so they come first in the list.
        names.Add(StringDecoder2.GetString(1579420120));
        names.Add(StringDecoder2.GetString(1579365030));
        names.Add(StringDecoder2.GetString(1580712236));
        names.Add(StringDecoder2.GetString(1580909946));
        names.Add(StringDecoder2.GetString(1579365050));
        names.Add(StringDecoder2.GetString(1579367750));
        base.SetHandler(names);
    }

    protected static void InitializeMembers(ReportBuilder builder)
    {
        // The base reset runs first. Each part is then replaced with a new instance and isEnabled
        // is set to true, discarding any values stored earlier.
        TreeVisitor.Reset(builder);
        builder.descriptorPart = new ValueHolder7();
        builder.dynamicPart = new DynamicReportBuilder();
        builder.stampPart = new DynamicStamp();
        builder.errorPart = new FormatKeyBuilder();
        builder.contextPart = new TextValueProvider();
        builder.isEnabled = true;
    }

    /// <summary>
    /// Builds a new collection on each call from three registrations. The descriptor and error
    /// parts receive the strategy, while the stamp part takes none. The dynamic and context parts
    /// do not contribute here.
    /// </summary>
    public virtual ItemCollection22 BuildReport(Strategy strategy)
    {
        ItemCollection22 items = new ItemCollection22();
        items.Register(StringDecoder2.GetString(1579365077), StringDecoder2.GetString(1579365093), this.descriptorPart.BuildDescriptor(strategy), null);
        items.Register(StringDecoder2.GetString(1579365077), StringDecoder2.GetString(1579365115), this.stampPart.BuildStamp(), null);
        items.Register(StringDecoder2.GetString(1579365000), StringDecoder2.GetString(1580465952), this.errorPart.KeyForFormat(strategy), null);
        return items;
    }

    /// <summary>
    /// These fields are public, so code can reach them directly as well as through the id-based
    /// accessors.
    /// </summary>
    public ValueHolder7 descriptorPart;

    public DynamicReportBuilder dynamicPart;

    public DynamicStamp stampPart;

    public FormatKeyBuilder errorPart;

    public TextValueProvider contextPart;

    public bool isEnabled;
}
