/// <summary>
/// Holds a box's edges, size and several extra numbers as public double fields, and exposes them to
/// the id-based lookup layer inherited from MemberAccessor. The constructor builds a square from
/// one size, derives Right from Left, and marks Spacing, Offset and Scale as unset with -1. Callers
/// read and write fields through switches keyed on numeric ids. There are number getters and
/// setters, object setters that convert the incoming value first, and GetField. GetField can also
/// return computed answers, or PropertyAccessor objects whose ids InvokeMethod later maps to the
/// query methods. Any unmatched id goes to the base class.
/// </summary>
internal sealed class BoundingBox5 : MemberAccessor
{
    public double Width;

    public double Height;

    public double Left;

    public double Top;

    public double Bottom;

    /// <summary>
    /// Spacing, Offset and Scale use -1 as their unset marker. HasSpacing and HasOffset test
    /// against it; Scale has no such test here.
    /// </summary>
    public double Spacing;

    public double Offset;

    public double Scale;

    public double Timeout;

    /// <summary>
    /// Right is stored, not computed. Initialize sets it once from Left plus Width, and later
    /// writes to Left or Width through the setters leave it as it was, so GetCenterX keeps using
    /// the stored Right.
    /// </summary>
    public double Right;

    public BoundingBox5(double left, double size, double top, double bottom)
    {
        Initialize(this, left, size, top, bottom);
    }
    /// <summary>
    /// Can be called on any existing box and sets all ten fields. Example: left 10 and size 4 give
    /// Width and Height 4, Right 14 and Timeout 720.
    /// </summary>
    protected static void Initialize(BoundingBox5 box, double left, double size, double top, double bottom)
    {
        box.Left = left;
        box.Top = top;
        box.Bottom = bottom;
        box.Width = size;
        box.Height = size;
        box.Right = left + box.Width;
        box.Spacing = -1;
        box.Offset = -1;
        box.Scale = -1;
        box.Timeout = 720;
    }

    public bool HasWidth()
    {
        // Zero width counts as absent. NaN counts as present, since NaN never equals zero.
        return this.Width != default(double);
    }
    public double GetCenterX()
    {
        // Midpoint of the stored edges: Left 10 and Right 14 give 12.
        return (this.Left + this.Right) / (double)2f;
    }
    public bool HasSpacing()
    {
        // The float literal -1 converts to exactly -1.0, so only a stored -1 reads as unset.
        return this.Spacing != (double)-1f;
    }
    public bool HasOffset()
    {
        return this.Offset != (double)-1f;
    }
    /// <summary>
    /// Stores the number in the field whose id matches and returns the value unchanged. The inner
    /// switch is just a second group of ids and acts as part of one combined switch. The center's
    /// id has no case here, so it goes to the base class.
    /// </summary>
    public override double SetNumberField(string name, int id, double value, bool flag)
    {
        switch (id)
        {
            case 4202101:
                this.Top = (double)value;
                return value;
            case 380557445:
                this.Offset = (double)value;
                return value;
            case 437082891:
                this.Bottom = (double)value;
                return value;
            case 457957172:
                this.Width = (double)value;
                return value;
            case 847852583:
                this.Left = (double)value;
                return value;
            default:
                switch (id)
                {
                    case 938490725:
                        this.Scale = (double)value;
                        return value;
                    case 1311884514:
                        this.Height = (double)value;
                        return value;
                    case 1705631120:
                        this.Spacing = (double)value;
                        return value;
                    case 1861792571:
                        this.Timeout = (double)value;
                        return value;
                    case 2089909180:
                        this.Right = (double)value;
                        return value;
                    default:
                        break;
                }
                break;
        }
        return base.SetNumberField(name, id, value, flag);
    }
    /// <summary>
    /// Uses the same id-to-field map as SetNumberField, but the value arrives as an object and
    /// ValueConverter2.cpzk turns it into a number before the cast. The original object is
    /// returned, not the converted number.
    /// </summary>
    public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 4202101:
                this.Top = (double)ValueConverter2.cpzk(value);
                return value;
            case 380557445:
                this.Offset = (double)ValueConverter2.cpzk(value);
                return value;
            case 437082891:
                this.Bottom = (double)ValueConverter2.cpzk(value);
                return value;
            case 457957172:
                this.Width = (double)ValueConverter2.cpzk(value);
                return value;
            case 847852583:
                this.Left = (double)ValueConverter2.cpzk(value);
                return value;
            default:
                switch (id)
                {
                    case 938490725:
                        this.Scale = (double)ValueConverter2.cpzk(value);
                        return value;
                    case 1311884514:
                        this.Height = (double)ValueConverter2.cpzk(value);
                        return value;
                    case 1705631120:
                        this.Spacing = (double)ValueConverter2.cpzk(value);
                        return value;
                    case 1861792571:
                        this.Timeout = (double)ValueConverter2.cpzk(value);
                        return value;
                    case 2089909180:
                        this.Right = (double)ValueConverter2.cpzk(value);
                        return value;
                    default:
                        break;
                }
                break;
        }
        return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
    }
    /// <summary>
    /// For field ids this returns the boxed field value, and for the computed ids a bool or the
    /// center. Four other ids each get a new PropertyAccessor built from this box, a StringTable5
    /// name and that same id; InvokeMethod maps the id back to a method.
    /// </summary>
    public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
    {
        switch (id)
        {
            case 4202101:
                return this.Top;
            case 85512599:
                return new PropertyAccessor(this, StringTable5.Lookup(-843730982), 85512599);
            case 380557445:
                return this.Offset;
            case 390022063:
                return new PropertyAccessor(this, StringTable5.Lookup(-843723138), 390022063);
            case 437082891:
                return this.Bottom;
            case 457957172:
                return this.Width;
            case 558480230:
                return this.HasWidth();
            case 847852583:
                return this.Left;
            case 938490725:
                return this.Scale;
            case 1769926862:
                return this.HasSpacing();
            case 1831959770:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731048), 1831959770);
            case 1970409517:
                return this.HasOffset();
            case 2078415748:
                return new PropertyAccessor(this, StringTable5.Lookup(-843731156), 2078415748);
            default:
                switch (id)
                {
                    case 1311884514:
                        return this.Height;
                    case 1705631120:
                        return this.Spacing;
                    case 1731665091:
                        return this.GetCenterX();
                    case 1861792571:
                        return this.Timeout;
                    case 2089909180:
                        return this.Right;
                    default:
                        break;
                }
                break;
        }
        return base.GetField(name, id, flag1, flag2, flag3);
    }
    /// <summary>
    /// The numeric read path covers the stored fields and the center. The bool queries and accessor
    /// ids fall through to the base class.
    /// </summary>
    public override double GetNumberField(string name, int id, bool flag1, bool flag2)
    {
        switch (id)
        {
            case 4202101:
                return this.Top;
            case 380557445:
                return this.Offset;
            case 437082891:
                return this.Bottom;
            case 457957172:
                return this.Width;
            case 847852583:
                return this.Left;
            default:
                switch (id)
                {
                    case 938490725:
                        return this.Scale;
                    case 1311884514:
                        return this.Height;
                    case 1705631120:
                        return this.Spacing;
                    case 1731665091:
                        return this.GetCenterX();
                    case 1861792571:
                        return this.Timeout;
                    case 2089909180:
                        return this.Right;
                    default:
                        break;
                }
                break;
        }
        return base.GetNumberField(name, id, flag1, flag2);
    }
    /// <summary>
    /// Serves the ids carried by GetField's accessors, which differ from the ids GetField uses to
    /// call the same methods directly. The args are not read.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args)
    {
        switch (id)
        {
            case 85512599:
                return this.HasSpacing();
            case 390022063:
                return this.HasWidth();
            case 1831959770:
                return this.GetCenterX();
            case 2078415748:
                return this.HasOffset();
        }

        return base.InvokeMethod(name, id, args);
    }
    /// <summary>
    /// Adds fourteen names before the base class adds its own, so this type's names come first.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843723255));
        names.Add(StringTable5.Lookup(-843732850));
        names.Add(StringTable5.Lookup(-843732892));
        names.Add(StringTable5.Lookup(-843732982));
        names.Add(StringTable5.Lookup(-844174605));
        names.Add(StringTable5.Lookup(-843732598));
        names.Add(StringTable5.Lookup(-843723240));
        names.Add(StringTable5.Lookup(-843723213));
        names.Add(StringTable5.Lookup(-843723071));
        names.Add(StringTable5.Lookup(-844175305));
        names.Add(StringTable5.Lookup(-844186389));
        names.Add(StringTable5.Lookup(-844174610));
        names.Add(StringTable5.Lookup(-844126388));
        names.Add(StringTable5.Lookup(-843723042));
        base.ListProperties(names);
    }
}
