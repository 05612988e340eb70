/*
 * Converts an OpenType table kind into a symbol binder.
 */
using System;

interface IPageConverter2
{

    ISymbolBinder Convert(OpenTypeTableKind kind);
}
