/// <summary>
/// Filter and Unfilter each take a sio and return nothing.
/// </summary>
internal interface IStreamFilter
{
    void Filter(sio p0);

    void Unfilter(sio p0);
}
