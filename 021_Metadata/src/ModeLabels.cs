/*
 * Maps integer codes 0 and 1 to label strings fetched from StringLookup.goo.
 */
using System.Collections.Generic;

internal sealed class ModeLabels : LookupBase<int>
{

    private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
{
        { 0, StringLookup.goo(-510347385) },
        { 1, StringLookup.goo(-510347367) }
    };
}
