/// <summary>
/// Stores two double values and exposes them through id-keyed accessor overrides: id 88 reads or
/// writes FirstChannel, id 89 SecondChannel, and any other id falls through to MemberAccessor. The
/// double setter and the object setter write the same fields. The object setter first converts with
/// ValueConverter2.cpzk and casts the result to double.
/// </summary>
internal sealed class Anchor : MemberAccessor
{
    public double FirstChannel;
    public double SecondChannel;

    public Anchor(double first, double second)
    {
        AssignChannels(this, first, second);
    }

    /// <summary>
    /// Writes both fields exactly as given, with no checks; the constructor uses it for
    /// initialization.
    /// </summary>
    protected static void AssignChannels(Anchor target, double first, double second)
    {
        target.FirstChannel = first;
        target.SecondChannel = second;
    }

    public override double SetNumberField(string name, int id, double value, bool flag)
    {
        switch (id)
        {
            case 89:
                SecondChannel = value;
                // Returns the value that was passed in, not the field's previous content.
                return value;
            case 88:
                FirstChannel = value;
                return value;
        }
        return base.SetNumberField(name, id, value, flag);
    }

    public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 89:
                SecondChannel = (double)ValueConverter2.cpzk(value);
                // Hands back the original object, not the converted double stored in the field.
                return value;
            case 88:
                FirstChannel = (double)ValueConverter2.cpzk(value);
                return value;
        }
        return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
    }

    public override object GetField(string name, int id, bool first, bool second, bool third)
    {
        switch (id)
        {
            case 89:
                return SecondChannel;
            case 88:
                return FirstChannel;
        }
        return base.GetField(name, id, first, second, third);
    }

    public override double GetNumberField(string name, int id, bool first, bool second)
    {
        switch (id)
        {
            case 89:
                return SecondChannel;
            case 88:
                return FirstChannel;
        }
        return base.GetNumberField(name, id, first, second);
    }

    public override void ListProperties(ElementList3<string> names)
    {
        // The two own names go in ahead of the base names, so they lead the list.
        names.Add(StringTable5.Lookup(-844883955));
        names.Add(StringTable5.Lookup(-844883963));
        base.ListProperties(names);
    }
}
