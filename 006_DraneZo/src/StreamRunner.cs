/*
 * Runs a document over one or more streams. Every public overload funnels into the private Run,
 * which wraps each stream in a source and a markup document and then in three layered nodes. The
 * whole node array is handed to a processing step taken from the options, and overloads without a
 * timeout pass TimeSpan.Zero.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class StreamRunner : StreamRunnerBase<Stream>
{
    /// <summary>
    /// Uses a fresh mpj as the options.
    /// </summary>
    public override void Run(tst document, TimeSpan timeout, params Stream[] streams)
    {
        Run(document, new mpj(), timeout, streams);
    }

    public void Run(tst document, Stream stream, mpj options)
    {
        Run(document, stream, options, TimeSpan.Zero);
    }

    public void Run(tst document, Stream stream, mpj options, TimeSpan timeout)
    {
        Run(document, options, timeout, stream);
    }

    public void Run(tst document, IList<Stream> streams, mpj options)
    {
        Run(document, streams, options, TimeSpan.Zero);
    }

    public void Run(tst document, IList<Stream> streams, mpj options, TimeSpan timeout)
    {
        Stream[] streamArray = new Stream[streams.Count];
        streams.CopyTo(streamArray, 0);
        Run(document, options, timeout, streamArray);
    }

    private void Run(tst document, mpj options, TimeSpan timeout, params Stream[] streams)
    {
        // With no streams, nothing is registered, and the document's cleanup call in the finally
        // block is never reached.
        if (streams.Length <= 0)
        {
            return;
        }

        atdk(document.__ne6caaa50b624207f9640e9fc().arpu());

        var nodes = new DocumentNodeBase[streams.Length];
        try
        {
            int index;
            for (index = 0; index < streams.Length; index++)
            {
                var source = new hoy(streams[index], null);
                // The source is passed to one registry call before its markup document is built,
                // and to a second call after its nodes are wrapped.
                options.__nc39ac3192daa44cbb7dcb2df<flp>().__n62e8fdccfff1d62a542eb2fe().__n8b7e51a1aa2c307e999aefb7(source);

                var markupDocument = new anv(source.bsxq, hoy.bsxp.ToString(), options);
                ((lcr)markupDocument.Context).__n943af8a77af194450eee7a6a<ggq>(new jas((sdm)markupDocument.Context));

                // Each wrapper takes the previous node, so the last one created is the outermost
                // and is the one disposed.
                nodes[index] = new ScopedTimingOperation(markupDocument, timeout);
                nodes[index] = new ReferenceAddingSource(nodes[index], source);
                nodes[index] = new vxm(nodes[index], source);

                options.__nc39ac3192daa44cbb7dcb2df<flp>().__n62e8fdccfff1d62a542eb2fe().__nd1d79981f6aa4b48d1a66e1b(source);
            }

            options.__nc39ac3192daa44cbb7dcb2df<ugj>().__nd9e2d1d3c52dc057f8e83749(this, nodes, document, timeout);
        }
        finally
        {
            // If the loop fails partway, the later slots are still null and are skipped. The
            // document cleanup runs whether or not processing threw.
            foreach (var node in nodes)
            {
                if (node != null)
                {
                    node.Dispose();
                }
            }
            document.__ne3b0c44298fc1c149afbf4c8();
        }
    }
}
