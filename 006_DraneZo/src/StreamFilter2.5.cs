/*
 * Abstract stream filter with a stream-to-stream Filter and an options-driven Process, both marked
 * with Cascade(true).
 */
using System.IO;

internal abstract class StreamFilter2
{
    [Cascade(true)]
    internal abstract global::System.IO.Stream Filter(global::System.IO.Stream input);
    [Cascade(true)]
    internal abstract void Process(ProcessOptions options);
}
