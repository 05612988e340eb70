/// <summary>
/// Generic delegate turning a weighted series of T into a single T.
/// </summary>
internal delegate T Transformer<T>(WeightedSeries<T> series);
