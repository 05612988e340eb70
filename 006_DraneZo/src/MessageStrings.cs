/// <summary>
/// Exposes four labels; each call fetches its string from StringTable5 by a fixed key, with nothing
/// cached here.
/// </summary>
internal sealed class MessageStrings
{
    public static string GetFirstLabel()
    {
        return StringTable5.Lookup(-844779178);
    }

    public static string GetSecondLabel()
    {
        return StringTable5.Lookup(-844779172);
    }

    public static string GetThirdLabel()
    {
        return StringTable5.Lookup(-844779166);
    }

    public static string GetFourthLabel()
    {
        return StringTable5.Lookup(-844779160);
    }
}
