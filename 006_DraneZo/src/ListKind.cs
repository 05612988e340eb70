/// <summary>
/// Bullet or numbered list; BulletList is the zero default.
/// </summary>
internal enum ListKind
{
BulletList = 0,
NumberedList = 1,
}
