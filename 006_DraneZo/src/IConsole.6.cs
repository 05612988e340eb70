/// <summary>
/// Script-exposed console whose log call receives all values as one array.
/// </summary>
[DomBinding]
[CssName("Console")]
internal interface IConsole
{
    [CssName("log")]
    void Log(object[] values);
}
