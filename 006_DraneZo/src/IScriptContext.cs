/*
 * Script host that binds windows, opens log sinks, compiles, and creates consoles from services.
 */
using System;
internal interface IScriptContext : IPayloadSource, ziz
{
    mbj Bind(BrowserWindow window);
    ILogSink3 Open(IWindow window);
    tvh Compile(IWindow window);
    IConsole CreateConsole(IServiceProvider services);
}
