/// <summary>
/// Exposes eight shared provider instances, each a distinct subclass created once during static
/// initialization. It also exposes a protected array of eight fallback names read from the string
/// table at that time, for subclasses to use. Static fields initialize in textual order, so the
/// providers exist before the names are loaded.
/// </summary>
internal class ProviderSet : ProviderBase
{
    public static readonly ProviderSet Provider01 = new ScriptProvider01();
    public static readonly ProviderSet Provider02 = new ScriptProvider02();
    public static readonly ProviderSet Provider03 = new TagNameProvider();
    public static readonly ProviderSet Provider04 = new ScriptProvider04();
    public static readonly ProviderSet Provider05 = new ScriptProvider05();
    public static readonly ProviderSet Provider06 = new ScriptProvider06();
    public static readonly ProviderSet Provider07 = new ScriptProvider07();
    public static readonly ProviderSet Provider08 = new ScriptProvider08();

    protected static readonly string[] FallbackNames =
    {
        StringTable2.GetString(734847643),
        StringTable2.GetString(734063043),
        StringTable2.GetString(735591840),
        StringTable2.GetString(734678520),
        StringTable2.GetString(735591852),
        StringTable2.GetString(735591766),
        StringTable2.GetString(735591747),
        StringTable2.GetString(735591793)
    };
}
