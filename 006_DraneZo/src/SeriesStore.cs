/// <summary>
/// Keeps the caller's dictionary of numeric series by integer key and returns the series stored
/// under key 1230, or null when absent.
/// </summary>
internal sealed class SeriesStore {
	private readonly System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<double>> seriesByKey;
	internal SeriesStore(System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<double>> series) {
		this.seriesByKey = series;
	}
	internal System.Collections.Generic.List<double> FindSeries() {
		if (this.seriesByKey.ContainsKey(1230)) {
			// The cast throws InvalidCastException if the stored list is any IList<double> other
			// than List<double>.
			return (System.Collections.Generic.List<double>)this.seriesByKey[1230];
		}
		return null;
	}
}
