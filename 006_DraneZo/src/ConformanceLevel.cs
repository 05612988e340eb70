/// <summary>
/// Three ordered levels, A, AA and AAA, with underlying values 0, 1 and 2.
/// </summary>
internal enum ConformanceLevel
{
    A,
    AA,
    AAA
}
