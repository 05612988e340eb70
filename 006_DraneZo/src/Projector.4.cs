/// <summary>
/// Delegate mapping a T0 to a T1, with no type constraint.
/// </summary>
internal delegate T1 Projector<T0, T1>(T0 p0);
