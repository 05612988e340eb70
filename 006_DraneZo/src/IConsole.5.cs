/// <summary>
/// Script-named Console whose log accepts a nullable array of nullable objects as its arguments.
/// </summary>
[global::DomInterface]
[global::JsName("Console")]
internal interface IConsole
{
    [global::JsName("log")]
    void Log(object?[]? p0);
}
