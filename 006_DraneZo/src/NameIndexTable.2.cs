/*
 * Pairs an fft array with a dictionary from string to int.
 */
using System.Collections.Generic;

internal sealed class NameIndexTable
{
    public fft[] Items;

    public Dictionary<string, int> Lookup;
}
