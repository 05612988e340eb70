/// <summary>
/// Declares a float container indexable by either int or long, an image-kind enum and a COM-visible
/// tile-mode enum.
/// </summary>
internal interface IFloatIndexable : IMeasured
{
    float this[int param0] { get; set; }
    float this[long param0] { get; set; }
}
internal enum ImageKind : int
{
    Default = 0,
    Picture = 1,
    Photo = 2,
    Graph = 3,
    Last = 4,
}
[System.Runtime.InteropServices.ComVisible(true)]
[Config(ElementFlags.All)]
internal enum TileMode : int
{
    Tile = 0,
    TileFlipX = 1,
    TileFlipY = 2,
    TileFlipXY = 3,
    Clamp = 4,
}
