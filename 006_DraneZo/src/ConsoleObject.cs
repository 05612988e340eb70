/// <summary>
/// Script-facing console interface whose one method, exposed as log, takes an object array.
/// </summary>
[AccessHint]
[ScriptName("Console")]
interface ConsoleObject
{
    [ScriptName("log")]
    void Log(object[] p0);
}
