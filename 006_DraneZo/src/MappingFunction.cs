/// <summary>
/// Maps a T1 then a T0 to a T2 constrained to T1.
/// </summary>
internal delegate T2 MappingFunction<T0, T1, T2>(T1 arg1, T0 arg2) where T2 : T1;
