/// <summary>
/// Chooses between bulleted and numbered lists; default value 0 is BulletList.
/// </summary>
internal enum ListStyle : int
{
    BulletList = 0,
    NumberedList = 1
}
