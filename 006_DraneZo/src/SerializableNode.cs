/*
 * Abstract node that writes itself to a TextWriter.
 */
using System.IO;

internal abstract class SerializableNode
{
    public abstract void WriteTo(TextWriter writer);
}
