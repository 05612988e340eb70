/// <summary>
/// Delegate that reduces an array of ColorScheme values to a single ColorScheme.
/// </summary>
internal delegate ColorScheme ArrayTransform(ColorScheme[] values);
