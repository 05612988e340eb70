/// <summary>
/// Generic delegate that produces a T from a ProjectionSource of the same T.
/// </summary>
internal delegate T Projection<T>(ProjectionSource<T> source);
