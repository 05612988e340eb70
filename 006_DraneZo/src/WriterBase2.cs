/*
 * Abstract base whose subclasses write their content to a given TextWriter.
 */
using System.IO;

internal abstract class WriterBase2
{
    public abstract void WriteTo(TextWriter writer);
}
