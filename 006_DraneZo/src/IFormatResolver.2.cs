/*
 * Resolves an fde format into an EntryCell through one method.
 */
using System.Resources;

internal interface IFormatResolver
{
    EntryCell Resolve(fde format);
}
