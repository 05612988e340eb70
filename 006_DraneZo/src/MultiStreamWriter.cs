/*
 * Appends a list of streams to a context's output stream, writes one formatted line, then hands
 * the context on through arxk.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class MultiStreamWriter : bzf
{
    private readonly List<Stream> streams;

    public MultiStreamWriter(List<Stream> streams)
    {
        this.streams = streams;
    }

    public override bool ShouldSkip(zyg context)
    {
        return context.gpcn() is aabu;
    }

    public override void WriteOutput(zyg context)
    {
        // Starts at 1, so the stream at index 0 is never copied; each later stream is rewound,
        // copied and disposed.
        for (int i = 1; i < streams.Count; i++)
        {
            streams[i].Seek(0L, SeekOrigin.Begin);
            yqa.gijn(streams[i], context.gpct());
            streams[i].Dispose();
        }

        // The writer is flushed rather than disposed, because disposing a StreamWriter also closes
        // the context's output stream.
        StreamWriter streamWriter = new StreamWriter(context.gpct());
        streamWriter.Write(StringTable2.GetString2(2121856448), context.gpcp().ekuz().cmvq());
        streamWriter.Flush();
        streams.Clear();
        arxk(context);
    }
}
