using System.Runtime.InteropServices;

/// <summary>
/// A base class for typed arrays.
/// </summary>
/// <typeparam name="T">A type of the elements kept in the buffer.</typeparam>
[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.Window)]
internal abstract partial class TypedBuffer<T> : TypedArrayView where T : struct
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TypedBuffer&lt;T&gt;"/> class.
    /// </summary>
    /// <param name="items">A list of items, that initially will be placed
    /// inside the buffer.</param>
    /// <param name="elementSize">The size of a single element.</param>
    internal TypedBuffer(T[] items, TypedArrayView.ElementSize elementSize) : this(new ArrayBuffer(items.Length * elementSize.ByteCount), elementSize)
    {
        // The buffer is sized as items.Length times ByteCount. For example, 3 elements of 4 bytes
        // give 12 bytes.
        for (int i = 0; i < items.Length; i++)
            this[i] = items[i];
    }

    /// <summary>
    /// Gets or sets an element of the array by its index.
    /// </summary>
    /// <param name="index">A zero-based index of the element to get or set.</param>
    /// <value>An element in the array.</value>
    [Tag("item")]
    public abstract T this[int index] { get; set; }
}
