/// <summary>
/// The result type is constrained to T0 or a type derived from it.
/// </summary>
internal delegate T1 DerivedFunc<T0, T1>(T0 value)
    where T1 : T0;
