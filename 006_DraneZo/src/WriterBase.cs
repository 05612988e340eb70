/*
 * Abstract type whose subclasses write their content to a TextWriter.
 */
using System.IO;

internal abstract class WriterBase
{
    public abstract void   WriteTo(TextWriter writer);
}
