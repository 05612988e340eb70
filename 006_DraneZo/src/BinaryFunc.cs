/// <summary>
/// A plain two-argument function. Unlike ReverseFunc, the arguments keep their declared order.
/// </summary>
internal delegate T2 BinaryFunc<T0, T1, T2>(T0 first, T1 second);
