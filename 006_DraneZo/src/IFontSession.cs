/*
 * Disposable source that opens an IPipelineStep for a font host and an OpenTypeFont.
 */
using System;

internal interface IFontSession : IDisposable
{
    IPipelineStep OpenSession(IFontHost host, OpenTypeFont font);
}
