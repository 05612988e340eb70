/// <summary>
/// Two fill modes, starting at one, so Alternate is 1, Winding 2, and zero is unnamed.
/// </summary>
internal enum FillMode2
{
    Alternate = 1,
    Winding
}
