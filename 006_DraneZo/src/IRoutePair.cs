/// <summary>
/// Pairs a stream filter with a digest provider.
/// </summary>
internal interface IRoutePair
{
    IStreamFilter Source();
    IDigestProvider Digest();
}
