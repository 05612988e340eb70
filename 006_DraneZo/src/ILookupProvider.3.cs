/*
 * Single lookup that resolves a string key to an om value.
 */
using System.Linq;

internal interface ILookupProvider
{
    om Lookup(string key);
}
