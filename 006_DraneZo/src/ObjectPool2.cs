/*
 * Keeps up to the requested number of idle objects: one in a separate field and the rest in an
 * array of slots. Get tries the field first, then scans the slots, and uses the factory only when
 * nothing is idle. Return fills the field if it is empty, otherwise the first empty slot. When
 * every slot is full, the object is simply not kept.
 */
using System.Diagnostics;
using System.Threading;

/// <summary>
/// Pool of reusable objects; the first item is kept apart for fast access.
/// </summary>
internal sealed class ObjectPool2<T> where T : class
{
    private T _firstItem;
    private readonly Slot[] _items;
    private readonly Factory2 _factory;

    internal ObjectPool2(Factory2 factory, int size)
    {
        _factory = factory;
        // The separate field counts as one of the pool's objects, so the array holds one fewer. A
        // size of 1 gives no slots, and a size of 0 throws OverflowException.
        _items = new Slot[size - 1];
    }

    private T CreateInstance()
    {
        return _factory();
    }

    internal T Get()
    {
        T item = _firstItem;
        // The compare-exchange takes the item only if the field still holds it. If another thread
        // took it first, the slow path is used.
        if (item == null || item != Interlocked.CompareExchange(ref _firstItem, null, item))
        {
            item = GetSlow();
        }

        return item;
    }

    private T GetSlow()
    {
        Slot[] items = _items;
        for (int i = 0; i < items.Length; i++)
        {
            T candidate = items[i].Value;
            if (candidate != null)
            {
                if (candidate == Interlocked.CompareExchange(ref items[i].Value, null, candidate))
                {
                    return candidate;
                }
            }
        }

        return CreateInstance();
    }

    internal void Return(T obj)
    {
        if (_firstItem == null)
        {
            _firstItem = obj;
            return;
        }

        ReturnSlow(obj);
    }

    private void ReturnSlow(T obj)
    {
        Slot[] items = _items;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].Value == null)
            {
                items[i].Value = obj;
                return;
            }
        }
    }

    [Conditional("DEBUG")]
    internal void TraceReturn(T oldObj, T newObj)
    {
    }

    internal delegate T Factory2();

    /// <summary>
    /// Slots are structs in an array, so ref items[i].Value refers to the array element itself, and
    /// the compare-exchange in GetSlow works on it.
    /// </summary>
    private struct Slot
    {
        internal T Value;
    }
}
