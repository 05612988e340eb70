/// <summary>
/// Exposes Options and Factor through key-based accessors: key 1569727974 selects Factor, key
/// 1277544538 selects Options, and any other key falls through to the MemberAccessor base. The
/// constructor sets both through InitializeDefaults, giving a new cfa and a factor of 0. The
/// numeric setter and getter handle only Factor. The object setter converts Factor's value with
/// ValueConverter2.cpzk and casts Options, so a value of another type throws InvalidCastException.
/// Both setters return the value given. ListProperties adds two looked-up names before the base's.
/// </summary>
internal sealed class SettingsProvider : MemberAccessor
{
    public cfa Options;
    public double Factor;

    public SettingsProvider()
    {
        InitializeDefaults(this);
    }

    protected static void InitializeDefaults(SettingsProvider provider)
    {
        provider.Options = new cfa();
        provider.Factor = 0.0;
    }

    public override double SetNumberField(string name, int key, double value, bool flag)
    {
        if (key == 1569727974)
        {
            Factor = value;
            return value;
        }

        return base.SetNumberField(name, key, value, flag);
    }

    public override object __nccbf0bf152ed9c36c4ffae95(string name, int key, object value, bool flag)
    {
        switch (key)
        {
            case 1569727974:
                Factor = ValueConverter2.cpzk(value);
                return value;
            case 1277544538:
                Options = (cfa)value;
                return value;
            default:
                return base.__nccbf0bf152ed9c36c4ffae95(name, key, value, flag);
        }
    }

    public override object GetField(string name, int key, bool first, bool second, bool third)
    {
        switch (key)
        {
            case 1569727974:
                return Factor;
            case 1277544538:
                return Options;
            default:
                return base.GetField(name, key, first, second, third);
        }
    }

    public override double GetNumberField(string name, int key, bool first, bool second)
    {
        return key == 1569727974 ? Factor : base.GetNumberField(name, key, first, second);
    }

    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-844737428));
        names.Add(StringTable5.Lookup(-844389075));
        base.ListProperties(names);
    }
}
