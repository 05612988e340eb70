/// <summary>
/// Holds a numeric range (Lower, Upper) with an owner, parent and sibling links and a lock flag,
/// and exposes them through the MemberAccessor keyed-field protocol. Each Get/Set override switches
/// on the integer key b, handles the fields it knows and passes any other key to the base class, so
/// unknown keys keep their inherited behaviour. The number-only paths reach just the two bounds,
/// while the object paths reach all six fields.
/// </summary>
internal sealed class ScheduledEntry : MemberAccessor
{
    public ScheduledEntry(ComparerBase a, double b, double c)
    {
        InitializeRange(this, a, b, c);
    }
    /// <summary>
    /// Static so that the constructor sets every field in one place; IsLocked always starts false,
    /// and Parent and Sibling stay null until SetField assigns them.
    /// </summary>
    protected static void InitializeRange(ScheduledEntry a, ComparerBase b, double c, double d)
    {
        a.IsLocked = false;
        a.Owner = b;
        a.Lower = c;
        a.Upper = d;
    }
    public override double SetNumberField(string a, int b, double c, bool d)
    {
        // The value is stored as given and returned unchanged; Lower and Upper are set
        // independently of each other.
        switch (b)
        {
            case 679246149:
                Upper = c;
                return c;
            case 813914181:
                Lower = c;
                return c;
        }
        return base.SetNumberField(a, b, c, d);
    }
    public override object SetField(string a, int b, object c, bool d)
    {
        switch (b)
        {
            case 5695307:
                // These casts are direct, so a value of another type throws InvalidCastException;
                // only IsLocked and the two bounds are converted through ValueConverter2.
                Owner = (ComparerBase)c;
                return c;
            case 573867665:
                IsLocked = ValueConverter2.ToBoolean(c);
                return c;
            case 598785079:
                Sibling = (ScheduledEntry)c;
                return c;
            case 1224901875:
                Parent = (ScheduledEntry)c;
                return c;
            case 679246149:
                Upper = (double)ValueConverter2.ToNumber(c);
                return c;
            case 813914181:
                Lower = (double)ValueConverter2.ToNumber(c);
                return c;
        }
        return base.SetField(a, b, c, d);
    }
    public override object GetField(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
            case 5695307:
                return Owner;
            case 573867665:
                return IsLocked;
            case 598785079:
                return Sibling;
            case 1224901875:
                return Parent;
            case 679246149:
                return Upper;
            case 813914181:
                return Lower;
        }
        return base.GetField(a, b, c, d, e);
    }
    public override double GetNumberField(string a, int b, bool c, bool d)
    {
        switch (b)
        {
            case 679246149:
                return Upper;
            case 813914181:
                return Lower;
        }
        return base.GetNumberField(a, b, c, d);
    }
    public override void ListProperties(ElementList3<string> a)
    {
        // Six names from the string table are added before the base class adds its own, so this
        // type's entries come first in the list.
        a.Add(StringTable5.Lookup(-843924605));
        a.Add(StringTable5.Lookup(-844422610));
        a.Add(StringTable5.Lookup(-844716092));
        a.Add(StringTable5.Lookup(-844664065));
        a.Add(StringTable5.Lookup(-843921739));
        a.Add(StringTable5.Lookup(-843920299));
        base.ListProperties(a);
    }
    public double Lower;
    public double Upper;
    public ComparerBase Owner;
    public ScheduledEntry Parent;
    public ScheduledEntry Sibling;
    public bool IsLocked;
}
