/*
 * Abstract base for counted, indexed lists of writable items; dumping to text enumerates the list
 * and has each item write itself to the one writer in enumeration order.
 */
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Enabled)]
internal abstract class ItemList<T> : IEnumerable<T>, ITextDumper where T : IWritable2
{
    public abstract int Count
    {
        get;
    }

    public abstract IEnumerator<T> GetEnumerator();

    public abstract T GetItem(int index);

    /// <summary>
    /// Forwards to the generic enumerator, so subclasses implement only one.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void WriteTo(TextWriter writer)
    {
        foreach (T item in this)
        {
            item.WriteTo(writer);
        }
    }
}
