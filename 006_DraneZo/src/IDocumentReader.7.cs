/*
 * Extends IFontLoader3 and IDisposable with opening an entry by name.
 */
using System;

internal interface IDocumentReader : IFontLoader3, IDisposable
{
    bee OpenEntry(string name);
}
