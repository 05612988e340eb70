/// <summary>
/// Extracts a value of type T0 from a MetricPoint of the same type.
/// </summary>
internal delegate T0 MetricSelector<T0>(MetricPoint<T0> point);
