/// <summary>
/// Script-facing Console whose log method takes an array of arguments of any type.
/// </summary>
[global::DomAttribute]
[global::ApiNameAttribute("Console")]
internal interface IConsole
{
    [global::ApiNameAttribute("log")]
    void Log(object[] args);
}
