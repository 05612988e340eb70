/// <summary>
/// A choice between bullet and numbered lists, valued zero and one.
/// </summary>
internal enum ListKind
{
    BulletList = 0,
    NumberedList = 1
}
