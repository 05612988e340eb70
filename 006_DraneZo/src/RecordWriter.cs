/*
 * Drains a blocking queue of binary items into an output stream, framing the output with an ESC E
 * pair at each end. Each item is written as its ASCII text form followed by its raw bytes, until
 * an end marker arrives. The stream is flushed and closed on every exit.
 */
using System;

internal sealed class RecordWriter : IRefreshable2
{
    internal System.IO.Stream output;
    internal BlockingQueue<IBinaryData> source;
    public RecordWriter(System.IO.Stream os, BlockingQueue<IBinaryData> values)
    {
        this.output = os;
        this.source = values;
    }
    public void Refresh()
    {
        IBinaryData item;
        IBinaryData next;
        var stream = this.output;
        try
        {
            stream.WriteByte((byte)0x1b); // ESC
            stream.WriteByte((byte)0x45); // for E
            // Blocks until the first item arrives; an end marker is never written as data.
            item = this.source.Receive();
            while (!item.IsEnd())
            {
                // Encoding.ASCII replaces characters outside ASCII with '?', so an item's text
                // form must be plain ASCII to arrive unchanged.
                var data = System.Text.Encoding.ASCII.GetBytes(item.ToString());
                stream.Write(data, 0, data.Length);
                if (item.GetBytes() != null)
                {
                    stream.Write(item.GetBytes(), 0, item.GetBytes().Length);
                }
                next = this.source.Receive();
                item = next;
            }
            stream.WriteByte((byte)0x1b); // ESC
            stream.WriteByte((byte)0x45); // for E
        }
        catch (Exception ex)
        {
            // Any failure, including one from the queue, is rethrown with the original as the
            // inner exception; the finally block still closes the stream.
            throw new Exception(StringDecoder2.GetString(1581242492), ex);
        }
        finally
        {
            try
            {
                if (stream != null)
                {
                    // An IOException from Flush is swallowed here along with one from Close.
                    stream.Flush();
                    stream.Close();
                }
            }
            catch (System.IO.IOException)
            {
                // swallow any errors from closing the stream
            }
        }
    }
}
