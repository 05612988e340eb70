/*
 * Script-bound console in which log, warn and error receive their arguments as an object array.
 */
using System;
[ComVisible]
[BindingName("Console")]
internal interface IConsole
{
    [BindingName("log")]
    void Log(object[] args);
    [BindingName("warn")]
    void Warn(object[] args);
    [BindingName("error")]
    void Error(object[] args);
}
