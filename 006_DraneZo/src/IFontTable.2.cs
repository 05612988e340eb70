/*
 * Exposes an array of uint codes and a dictionary of name strings keyed by int.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

internal interface IFontTable
{
    uint[] GetCodes();
    System.Collections.Generic.IDictionary<int, string> GetNames();
}
