/// <summary>
/// Matches returns a bool for three strings, a dsj and two ints.
/// </summary>
internal interface IMatcher2
{
    bool Matches(string p0, string p1, string p2, dsj p3, int p4, int p5);
}
