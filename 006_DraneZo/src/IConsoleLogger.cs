/// <summary>
/// Script-bound Console object; log receives all of its arguments as one object array.
/// </summary>
[Element]
[BindingName("Console")]
internal interface IConsoleLogger
{
    [BindingName("log")]
    void log(object[] values);
}
