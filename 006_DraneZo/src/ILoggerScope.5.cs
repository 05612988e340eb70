/*
 * COM-visible scope where attaching a logger, cloning and resetting each return an ILoggerScope.
 */
using Microsoft.Extensions.Logging;

[System.Runtime.InteropServices.ComVisible(true)]
[ExtensionKind((ElementKind)3)]
internal interface ILoggerScope
{
    ILoggerScope WithLogger(ILogger logger);

    ILoggerScope Clone();

    ILoggerScope Reset();
}
