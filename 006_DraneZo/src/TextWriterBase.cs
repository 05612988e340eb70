/*
 * Abstract base whose subclasses write their content to a TextWriter.
 */
using System.IO;

#pragma warning disable
internal abstract class TextWriterBase
{
    public abstract void WriteTo(TextWriter writer);
}
