/*
 * Compares two sequences under a name and returns an xow; the inputs can be ynj arrays, uint
 * arrays or dictionaries mapping uint to ynj.
 */
using System.Collections.Generic;

internal interface ISequenceComparer
{
    xow CompareSequences(ynj[] left, ynj[] right, string name);

    xow CompareSequences(uint[] left, uint[] right, string name);

    xow CompareSequences(IDictionary<uint, ynj> left, IDictionary<uint, ynj> right, string name);
}
