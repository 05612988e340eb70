/*
 * Exposes one logging method that takes its arguments as an object array, published to scripts as
 * log on Console.
 */
using System;

[Scriptable]
[ScriptName("Console")]
internal interface ConsoleLog
{
    [ScriptName("log")]
    void Log(object[] args);
}
