/*
 * Writes an int-keyed table of either pair providers or glyph index maps through two Write
 * overloads.
 */
using System;
using System.Collections.Generic;

internal interface IObjectTableWriter
{
    void Write(System.Collections.Generic.Dictionary<System.Int32, IPairProvider> table);

    void Write(System.Collections.Generic.Dictionary<System.Int32, IGlyphIndexMap> table);
}
