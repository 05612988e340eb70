/*
 * Supplies a list of PDF objects and a ColorSpaceKind value.
 */
using Cui = System.Collections.Generic;

using DraneZo;

internal interface IMappingSource
{
    Cui::IList<IPdfObject> GetObjects();

    ColorSpaceKind GetEncodingMap();
}
