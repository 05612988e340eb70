/*
 * Holds a change handler taking ChunkRecord4 data, a TextWriter and an Encoding as plain get/set
 * pairs; setters store what they are given, null included, and nothing here invokes the handler or
 * writes.
 */
using System;
using System.IO;
using System.Text;

sealed class TextOutputSettings
{
    private EventHandler<ChunkRecord4> changedHandler;
    private TextWriter writer;
    private Encoding encoding;

    public EventHandler<ChunkRecord4> GetChangedHandler()
    {
        return changedHandler;
    }
    public void SetChangedHandler(EventHandler<ChunkRecord4> value)
    {
        changedHandler = value;
    }

    public TextWriter GetWriter()
    {
        return writer;
    }
    public void SetWriter(TextWriter value)
    {
        writer = value;
    }

    public Encoding GetEncoding()
    {
        return encoding;
    }
    public void SetEncoding(Encoding value)
    {
        encoding = value;
    }
}
