/// <summary>
/// Fill modes start at 1, so default(PathFillMode) is 0 and matches no named member.
/// </summary>
internal enum PathFillMode
{
    Alternate = 1,
    Winding =2,
}
