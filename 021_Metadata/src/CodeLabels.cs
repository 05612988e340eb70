/*
 * Maps the integer codes 0 through 4 to label strings, each fetched from StringLookup.goo when the
 * static dictionary is initialized.
 */
using System.Collections.Generic;

internal sealed class CodeLabels : LookupBase<int>
{

    private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
{
        { 0, StringLookup.goo(-510308702) },
        { 1, StringLookup.goo(-510308818) },
        { 2, StringLookup.goo(-510326994) },
        { 3, StringLookup.goo(-510326981) },
        { 4, StringLookup.goo(-510320745) }
    };
}
