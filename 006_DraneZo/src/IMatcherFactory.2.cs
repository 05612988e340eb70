/*
 * Disposable factory that creates a pattern matcher for one page with box options.
 */
using System;

internal interface IMatcherFactory : System.IDisposable
{
    IPatternMatcher CreateObject(IPdfPage page, BoxOptions options);
}
