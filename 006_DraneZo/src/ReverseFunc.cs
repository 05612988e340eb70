/// <summary>
/// Arguments come in reverse type order: a T1 first, then a T0. The result type must be T1 or
/// derive from it.
/// </summary>
internal delegate T2 ReverseFunc<T0, T1, T2>(T1 first, T0 second)
    where T2 : T1;
