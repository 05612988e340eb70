/*
 * Abstract base for types that write themselves to a TextWriter.
 */
using System.IO;
internal abstract class TextSerializable
{
    public abstract void Write(TextWriter writer);
}
