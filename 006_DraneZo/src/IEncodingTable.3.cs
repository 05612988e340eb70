/*
 * Encoding table exposing an array of code points and an int-to-name map.
 */
using System.Collections.Generic;

internal interface IEncodingTable
{
    uint[] GetCodePoints();

    IDictionary<int, string> GetNameMap();
}
