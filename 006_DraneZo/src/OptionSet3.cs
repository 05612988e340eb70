/// <summary>
/// Holds nine FlaggedComponent options, each created with true and replaceable through its own
/// getter and setter. GetTablesA reports them as nine property entries in option order, 1 to 9.
/// Each entry has an empty first argument, its own decoded label, the value from
/// __nb2dfcad3ec918b60dc5f01c8, and a trailing decoded argument shared by all nine. Entries are
/// rebuilt on every call, so a replaced option shows up on the next call. An option set to null
/// makes GetTablesA throw NullReferenceException. GetTablesB always returns an empty array, so the
/// set has no child nodes.
/// </summary>
internal sealed class OptionSet3 : IGlyphTables
{
    private FlaggedComponent option1 = new FlaggedComponent(true);

    private FlaggedComponent option2 = new FlaggedComponent(true);

    private FlaggedComponent option3 = new FlaggedComponent(true);

    private FlaggedComponent option4 = new FlaggedComponent(true);

    private FlaggedComponent option5 = new FlaggedComponent(true);

    private FlaggedComponent option6 = new FlaggedComponent(true);

    private FlaggedComponent option7 = new FlaggedComponent(true);

    private FlaggedComponent option8 = new FlaggedComponent(true);

    private FlaggedComponent option9 = new FlaggedComponent(true);

    internal FlaggedComponent GetOption1()
    {
        return option1;
    }

    internal void SetOption1(FlaggedComponent value)
    {
        option1 = value;
    }

    internal FlaggedComponent GetOption2()
    {
        return option2;
    }

    internal void SetOption2(FlaggedComponent value)
    {
        option2 = value;
    }

    internal FlaggedComponent GetOption3()
    {
        return option3;
    }

    internal void SetOption3(FlaggedComponent value)
    {
        option3 = value;
    }

    internal FlaggedComponent GetOption4()
    {
        return option4;
    }

    internal void SetOption4(FlaggedComponent value)
    {
        option4 = value;
    }

    internal FlaggedComponent GetOption5()
    {
        return option5;
    }

    internal void SetOption5(FlaggedComponent value)
    {
        option5 = value;
    }

    internal FlaggedComponent GetOption6()
    {
        return option6;
    }

    internal void SetOption6(FlaggedComponent value)
    {
        option6 = value;
    }

    internal FlaggedComponent GetOption7()
    {
        return option7;
    }

    internal void SetOption7(FlaggedComponent value)
    {
        option7 = value;
    }

    internal FlaggedComponent GetOption8()
    {
        return option8;
    }

    internal void SetOption8(FlaggedComponent value)
    {
        option8 = value;
    }

    internal FlaggedComponent GetOption9()
    {
        return option9;
    }

    internal void SetOption9(FlaggedComponent value)
    {
        option9 = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[9];
        entries[0] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275104), option1.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275156));
        entries[1] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274766), option2.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275156));
        entries[2] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275093), option3.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275156));
        entries[3] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274769), option4.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275156));
        entries[4] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274809), option5.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275156));
        entries[5] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274700), option6.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275156));
        entries[6] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274713), option7.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275156));
        entries[7] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274733), option8.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275156));
        entries[8] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580461679), option9.__nb2dfcad3ec918b60dc5f01c8(), StringDecoder2.GetString(1580275156));
        return entries;
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
