/// <summary>
/// Delegate taking a T1 and returning a T0; the generic order is reversed from Projector.
/// </summary>
internal delegate T0 ResultSelector<T0, T1>(T1 p0);
