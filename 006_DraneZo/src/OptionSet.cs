/*
 * Abstract option tree in which each entry is itself an OptionSet, reached by name or by uint
 * index, with size, resize, read-only and empty checks, and Clone returning object.
 */
using System.Runtime.CompilerServices;

internal abstract class OptionSet
{
    public abstract bool Contains(string name);

    public abstract OptionSet Find(string name);

    /// <summary>
    /// Takes a default value instead of an out parameter, so it returns a bool only.
    /// </summary>
    public abstract bool TryGet(string name, bool defaultValue);

    public abstract bool IsReadOnly();

    public abstract bool IsEmpty();

    public abstract uint Size();

    public abstract void Resize(uint size);

    [IndexerName("Entry")]
    public abstract OptionSet this[uint index] { get; }

    public abstract object Clone();
}
