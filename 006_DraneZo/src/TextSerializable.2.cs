/*
 * Abstract base whose subclasses write themselves to a TextWriter.
 */
using System.IO;

internal abstract class TextSerializable
{
    public abstract void Serialize(TextWriter writer);
}
