/// <summary>
/// Two list kinds; BulletList is zero and so the default value.
/// </summary>
internal enum ListKind
{
    BulletList,
    NumberedList
}
