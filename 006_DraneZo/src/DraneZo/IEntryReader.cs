/*
 * Reads a named entry, with element info, into a render job.
 */
namespace DraneZo
{
    internal interface IEntryReader
    {
        IRenderJob ReadEntry(string name, ElementInfo info);
    }
}
