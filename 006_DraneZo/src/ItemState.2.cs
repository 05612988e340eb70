/// <summary>
/// Flag set for an item's state. Active 1, Closer 2 and Opener 4 each take one bit, so Closer and
/// Opener together give 6, and Undefined 0 means no bit is set.
/// </summary>
[System.Flags]
[System.Runtime.InteropServices.ComVisible(true)]
[jcd((oad)1)]
internal enum ItemState : int
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4,
}
