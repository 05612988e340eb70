/// <summary>
/// Base for image filters that work either on a whole image stream, returning a stream, or on a
/// single segment.
/// </summary>
internal abstract class FilterBase
{
    internal abstract System.IO.Stream ProcessStream(System.IO.Stream baseImageStream);
    internal abstract void ProcessSegment(seb baseImage);
}
