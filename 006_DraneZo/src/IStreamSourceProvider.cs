/// <summary>
/// Supplies a stream source.
/// </summary>
internal interface IStreamSourceProvider
{
    nmn GetStreamSource();
}
