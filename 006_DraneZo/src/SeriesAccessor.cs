/*
 * Returns the list stored under key 1230, or null when that key is absent.
 */
using System.Collections.Generic;

internal sealed class SeriesAccessor
{
    private readonly System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<double>> _dash;

    internal SeriesAccessor(IDictionary<int, IList<double>> dash)
    {
        _dash = dash;
    }

    internal List<double> GetPrimarySeries()
    {
        if (!_dash.ContainsKey(1230))
        {
            return null;
        }
        // The cast throws if the stored IList is not a List<double>.
        return (List<double>)_dash[1230];
    }
}
