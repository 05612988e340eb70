/*
 * Exposes a table as unsigned codes plus a map from integer keys to names.
 */
using System.Collections.Generic;

internal interface ICodeTable
{
    uint[] GetCodes();
    System.Collections.Generic.IDictionary<int, string> GetNames();
}
