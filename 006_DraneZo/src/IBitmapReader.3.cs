/// <summary>
/// Reads a bfa bitmap from an sfh source, given an integer argument.
/// </summary>
internal interface IBitmapReader
{
    bfa ReadBitmap(sfh p0, int p1);
}
