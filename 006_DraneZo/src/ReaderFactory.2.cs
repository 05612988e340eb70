using System;

/// <summary>
/// Abstract factory reporting its reader type and creating a reader result for a source kind.
/// </summary>
internal abstract class ReaderFactory
{
    public abstract Type GetReaderType();
    public abstract ReaderResult<Locator> CreateReader(ReaderSource.Kind kind);
}
