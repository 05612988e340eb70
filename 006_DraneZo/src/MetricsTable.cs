/*
 * Wraps a dictionary of number lists keyed by int. GetWidths returns the list stored under key
 * 1230, or null when that key is absent.
 */
using System.Collections.Generic;

sealed class MetricsTable
{
  private Dictionary<int, List<double>> values = new Dictionary<int, List<double>>();

  internal MetricsTable(Dictionary<int, List<double>> a) => this.values = a;

  internal List<double> GetWidths()
  {
    List<double> a = (List<double>) null;
    this.values.TryGetValue(1230, out a);
    return a;
  }
}
