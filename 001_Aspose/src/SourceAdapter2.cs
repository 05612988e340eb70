/*
 * Holds exactly one BinaryObject: the opened DomainParameters6, an ObjectIdentifier or a
 * JvfSource, depending on the constructor used. Open and GetSourceObject both return it, and Wrap
 * turns arbitrary content into an adapter by trying each kind in turn.
 */
using System;

internal sealed class SourceAdapter2 : WritableContent, IAsn1Choice
{
    private readonly BinaryObject source;

    public SourceAdapter2(DomainParameters6 parameters)
    {
        source = parameters.Open();
    }

    public SourceAdapter2(ObjectIdentifier identifier)
    {
        source = identifier;
    }

    public SourceAdapter2(JvfSource jvfSource)
    {
        source = jvfSource;
    }

    /// <summary>
    /// Throws ArgumentNullException on null and returns an existing adapter as is. Otherwise it
    /// tries DomainParameters6, ObjectIdentifier and JvfSource in that order, so the first that
    /// yields a non-null value decides the kind; content matching none gives null.
    /// </summary>
    public static SourceAdapter2 Wrap(WritableContent content)
    {
        if (content == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301783572));
        }
        SourceAdapter2 adapter = content as SourceAdapter2;
        if (adapter != null)
        {
            return adapter;
        }
        DomainParameters6 parameters = DomainParameters6.FromAsn1(content);
        if (parameters != null)
        {
            return new SourceAdapter2(parameters);
        }
        ObjectIdentifier identifier = ObjectIdentifier.aush(content);
        if (identifier != null)
        {
            return new SourceAdapter2(identifier);
        }
        JvfSource jvfSource = JvfSource.bvgo(content);
        if (jvfSource != null)
        {
            return new SourceAdapter2(jvfSource);
        }
        return null;
    }

    public bool IsExaSource()
    {
        return source is ObjectIdentifier;
    }

    public bool IsJvfSource()
    {
        return source is JvfSource;
    }

    public ObjectIdentifier GetExaSource()
    {
        // Re-reads the stored source through ObjectIdentifier.aush; the cast throws
        // InvalidCastException if the source is not WritableContent.
        return ObjectIdentifier.aush((WritableContent)source);
    }

    public BinaryObject GetSourceObject()
    {
        return source;
    }

    public override BinaryObject Open()
    {
        return source;
    }
}
