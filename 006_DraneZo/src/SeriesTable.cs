/*
 * Wraps a dictionary of keyed value lists and returns the list stored under key 1230, or null when
 * that key is absent. The stored list must be a List<double>, or the cast throws.
 */
using System.Collections.Generic;

internal sealed class SeriesTable
{
    private readonly IDictionary<int, IList<double>> data;

    internal SeriesTable(IDictionary<int, IList<double>> data)
    {
        this.data = data;
    }

    internal List<double> GetValues()
    {
        if (!data.ContainsKey(1230))
        {
            return null;
        }

        return (List<double>)data[1230];
    }
}
