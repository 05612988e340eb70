/// <summary>
/// Measures a bet&lt;T&gt; item as a double and exposes its IDistanceMetric&lt;T&gt; items.
/// </summary>
internal interface IMeasurable<T> {
  global::IDistanceMetric<T> GetItems();
  global::System.Double Measure(global::bet<T> item);
}
