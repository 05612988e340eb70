/*
 * Contract supplying an array of uint codes and an int-keyed dictionary of names.
 */
using System.Collections.Generic;

#pragma warning disable 1591

namespace DraneZo;

internal interface ILookupTables
{
    uint[] GetCodes();

    IDictionary<int, string> GetNames();
}
