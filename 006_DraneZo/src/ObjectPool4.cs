/*
 * Pools up to size instances of a reference type in one fast slot plus an array of size minus one
 * slots. Get claims an item with compare-and-exchange, first from the fast slot and then from the
 * array, and falls back to the factory. Return fills the first empty slot with plain stores and
 * drops the item when all slots are full.
 */
using System.Diagnostics;
using System.Threading;
[DebuggerStepThrough]
internal sealed class ObjectPool4<T0> where T0 : class
{
    internal delegate T0 ObjectFactory();

    private struct PoolSlot
    {
        internal T0 Value;
    }

    private T0 firstItem;

    private readonly PoolSlot[] items;

    private readonly ObjectFactory factory;

    internal ObjectPool4(ObjectFactory factory, int size)
    {
        this.factory = factory;
        // size must be at least 1: size 4 gives the fast slot plus three array slots, and size 0
        // gives a negative array length, which throws.
        items = new PoolSlot[size - 1];
    }

    private T0 CreateInstance()
    {
        return factory();
    }

    internal T0 Get()
    {
        T0 val = firstItem;
        if ((object)val == null || (object)val != (object)Interlocked.CompareExchange(ref firstItem, null, val))
        {
            val = GetSlow();
        }
        return val;
    }

    private T0 GetSlow()
    {
        PoolSlot[] array = items;
        for (int i = 0; i < array.Length; i++)
        {
            T0 val = array[i].Value;
            if ((object)val != null)
            {
                if ((object)val == (object)Interlocked.CompareExchange(ref array[i].Value, null, val))
                {
                    return val;
                }
            }
        }
        return CreateInstance();
    }

    internal void Return(T0 item)
    {
        if ((object)firstItem == null)
        {
            firstItem = item;
        }
        else
        {
            ReturnSlow(item);
        }
    }

    private void ReturnSlow(T0 item)
    {
        PoolSlot[] array = items;
        for (int i = 0; i < array.Length; i++)
        {
            if ((object)array[i].Value == null)
            {
                array[i].Value = item;
                break;
            }
        }
    }
}
