/// <summary>
/// Depth tracker that maps indices to start and end color channels and formats ranges from indices
/// or channels.
/// </summary>
internal interface IRangeLookup : IDepthTracker
{
    IColorChannels GetStart(int index);
    IColorChannels GetEnd(int index);
    IKeyValueSource GetSource();
    string FormatRange(int start, int end);
    string FormatRange(IColorChannels start, IColorChannels end);
}
