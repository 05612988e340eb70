/*
 * Serializes an object by sending events to a host, with the delegated writer's output bracketed
 * by stream and document start and end events. Text writers are wrapped in a TextContentSink built
 * with the stored options, and the string overload collects its output in a StringWriter.
 */
using System;
using System.IO;

internal sealed class ObjectSerializer : ITextSerializer2
{
    private readonly IDataWriter writer;

    private readonly SerializerOptions options;

    /// <summary>
    /// Both writer and options are required, and a null for either throws ArgumentNullException;
    /// Create is the public way to build an instance.
    /// </summary>
    private ObjectSerializer(IDataWriter writer, SerializerOptions options)
    {
        if (writer != null)
        {
            this.writer = writer;
        }
        else
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579418006));
        }
        if (options != null)
        {
            this.options = options;
            return;
        }
        throw new ArgumentNullException(StringDecoder2.GetString(1579418027));
    }

    public static ObjectSerializer Create(IDataWriter writer, SerializerOptions options)
    {
        return new ObjectSerializer(writer, options);
    }

    public void Serialize(TextWriter textWriter, object value)
    {
        Serialize((IVisitorHost)new TextContentSink(textWriter, options), value);
    }

    /// <summary>
    /// Serializes the value and returns the result as a string.
    /// </summary>
    public string SerializeToString(object value)
    {
        string result;
        using StringWriter stringWriter = new StringWriter();

        Serialize(stringWriter, value);

        result = stringWriter.ToString();

        return result;
    }

    public void Serialize(TextWriter textWriter, object value, Type type)
    {
        Serialize((IVisitorHost)new TextContentSink(textWriter, options), value, type);
    }

    public void Serialize(IVisitorHost host, object value)
    {
        if (host == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579418044));
        }
        WriteDocument(host, value, null);
    }

    /// <summary>
    /// Unlike the untyped overload, which passes a null type through, this one rejects a null type.
    /// </summary>
    public void Serialize(IVisitorHost host, object value, Type type)
    {
        if (host == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579418033));
        }
        if (type == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579417674));
        }
        WriteDocument(host, value, type);
    }

    private void WriteDocument(IVisitorHost host, object value, Type type)
    {
        // Events go in a fixed order: stream start, document start, the writer's content, document
        // end, end of stream; an exception from the writer leaves the end events unsent.
        host.Host(new StreamStartEvent());

        host.Host(new DocumentStartEvent());

        writer.__nd92fa6fb968367db77915f93(host, value, type);

        host.Host(new DocumentEndEvent(true));

        host.Host(new EndOfStreamToken());
    }
}
