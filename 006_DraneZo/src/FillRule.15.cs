/// <summary>
/// Numbers its fill rules from 1, so default(FillRule), value 0, names neither member.
/// </summary>
internal enum FillRule : int
{
    Alternate = 1,
    Winding = 2
}
