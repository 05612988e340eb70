/// <summary>
/// Script-visible console whose log, warn and error calls each take an argument array.
/// </summary>
[ComVisibleAttribute]
[JsNameAttribute("Console")]
internal interface IConsole {
    [JsNameAttribute("log")]
    void Log(object[] args);
    [JsNameAttribute("warn")]
    void Warn(object[] args);
    [JsNameAttribute("error")]
    void Error(object[] args);
}
