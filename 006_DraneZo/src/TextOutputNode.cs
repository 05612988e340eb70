using System.IO;

/// <summary>
/// Subclasses write their own output to the given writer, since the base class holds no state.
/// </summary>
internal abstract class TextOutputNode
{
    public abstract void WriteTo(TextWriter writer);
}
