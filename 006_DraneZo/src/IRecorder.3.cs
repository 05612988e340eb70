/// <summary>
/// Fills, records and replays against an IChildProvider and IPixelBuffer with dsy options; one
/// Record overload also takes a zng encoding, and Clear takes no arguments.
/// </summary>
internal interface IRecorder
{
    IChildProvider Fill(IChildProvider provider, IPixelBuffer buffer);
    IByteValue Record(IChildProvider type, IPixelBuffer pt, dsy options);
    IByteValue Record(zng encoding, IChildProvider type, IPixelBuffer pt, dsy options);
    IByteValue Replay(IChildProvider type, IPixelBuffer pt, dsy options);
    void Clear();
}
