/*
 * Fluent logging scope: WithLogger, Begin and End each return an ILoggerScope, so calls can be
 * chained.
 */
using Microsoft.Extensions.Logging;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface ILoggerScope
{
    ILoggerScope     WithLogger(ILogger logger);
    ILoggerScope Begin();
    ILoggerScope     End();
}
