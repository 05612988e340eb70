/*
 * Declares a disposable session that opens an IAccessChecker from a font descriptor and options.
 */
using System;

internal interface IDocumentSession2 : IDisposable
{
    IAccessChecker Open(IFontDescriptor3 descriptor, vzq options);
}
