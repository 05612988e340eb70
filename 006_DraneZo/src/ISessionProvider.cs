/*
 * Disposable provider opening an IPathFilter for a font family and request context.
 */
using System;

internal interface ISessionProvider : IDisposable
{
    IPathFilter OpenSession(IFontFamily font, RequestContext context);
}
