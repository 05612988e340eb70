/// <summary>
/// Reads a list of umk images from a stream, given an int.
/// </summary>
interface IImageReader
{
    System.Collections.Generic.List<umk> ReadImages(System.IO.Stream p0, int p1);
}
