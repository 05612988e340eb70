/*
 * COM-visible logger scope whose methods each return ILoggerScope, so calls can be chained.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.High)]
interface ILoggerScope
{
    ILoggerScope WithLogger(Microsoft.Extensions.Logging.ILogger logger);
    ILoggerScope Enter();
    ILoggerScope Exit();
}
