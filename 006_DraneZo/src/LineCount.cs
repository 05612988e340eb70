/// <summary>
/// No, Single or Double; No is zero and therefore the default.
/// </summary>
internal enum LineCount
{
    No,
    Single,
    Double,
}
