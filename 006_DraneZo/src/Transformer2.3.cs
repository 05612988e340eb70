/// <summary>
/// Delegate producing a T0 from an IndexValue of the same T0.
/// </summary>
internal delegate T0 Transformer2<T0>(IndexValue<T0> next);
