/// <summary>
/// Flushable segment with a long length and an ElementArgs parent.
/// </summary>
internal interface IStreamSegment
{
    void Flush();

    long Length();

    ElementArgs Parent();
}
