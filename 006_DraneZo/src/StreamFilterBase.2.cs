/// <summary>
/// Abstract filter base in which Wrap takes a Stream and returns a Stream, and Configure takes an
/// xvi.
/// </summary>
internal abstract class StreamFilterBase
{
    internal abstract System.IO.Stream Wrap(System.IO.Stream p0);

    internal abstract void Configure(xvi p0);
}
