/*
 * A disposable script engine exposed to COM that executes one request and returns a ScriptResult.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Dual)]
internal interface IScriptEngine : IDisposable
{
    ScriptResult Execute(ScriptRequest request);
}
