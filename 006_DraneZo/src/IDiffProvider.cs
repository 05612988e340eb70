/*
 * Compares an original sequence with a revised one, given as item arrays, raw uint arrays or
 * uint-keyed item dictionaries; each overload also takes the original's file name.
 */
using System.Collections.Generic;

internal interface IDiffProvider
{
    ComparisonResult Compare(SequenceItem[] original, SequenceItem[] revised, string originalFileName);

    ComparisonResult Compare(uint[] original, uint[] revised, string originalFileName);

    ComparisonResult Compare(IDictionary<uint, SequenceItem> original,
        IDictionary<uint, SequenceItem> revised, string originalFileName);
}
