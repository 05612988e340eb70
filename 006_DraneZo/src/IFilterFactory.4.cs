/// <summary>
/// Creates a filter for encoding or decoding and reports whether one is available.
/// </summary>
internal interface IFilterFactory
{
    nwu Create(bool encode);

    bool IsAvailable();
}
