using System.IO;

/// <summary>
/// Represents a content source that holds a string value.
/// </summary>
internal sealed class FileSource : ContentSource
{
    /// <summary>
    /// Assigned only in the constructor and may be null, in which case GetSourceObject and ReadText
    /// return null.
    /// </summary>
    private string source;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileSource"/> class.
    /// </summary>
    /// <param name="source">The string value held by this source.</param>
    internal FileSource(string source)
    {
        this.source = source;
    }

    /// <summary>
    /// Gets a value indicating whether the source can be read.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsReadable()
    {
        return true;
    }

    /// <summary>
    /// Gets a value indicating whether the source can be written.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsWritable()
    {
        return false;
    }

    /// <summary>
    /// Gets a value indicating whether the source supports seeking.
    /// </summary>
    /// <value>
    /// Always <c>false</c>.
    /// </value>
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsSeekable()
    {
        return false;
    }

    /// <summary>
    /// Gets the underlying value as an object.
    /// </summary>
    /// <returns>The held string value.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public object GetSourceObject()
    {
        string d = this.source;
        return d;
    }

    /// <summary>
    /// Gets the underlying value as a string.
    /// </summary>
    /// <returns>The held value as a string, or <c>null</c> if the source is not readable.</returns>
    public string ReadText()
    {
        if (IsReadable())
        {
            // IsReadable always returns true, so this branch always runs; a null source comes back
            // as null, since the cast passes null through.
            return GetSourceObject() as string;
        }
        return null;
    }

    /// <summary>
    /// Gets the underlying value as a stream.
    /// </summary>
    /// <returns>The underlying value as a stream, or <c>null</c> if it is not a stream.</returns>
    public Stream OpenStream()
    {
        // The held value is always a string, so this cast always yields null and callers never get
        // a stream form.
        return GetSourceObject() as Stream;
    }
}
