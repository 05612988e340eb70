/*
 * Keeps up to size reusable T instances: one firstItem field plus size - 1 array slots, and the
 * factory makes a new instance when all of them are empty. Taking uses
 * Interlocked.CompareExchange, while Return uses plain writes and drops the item when every place
 * is full. Size 0 fails because the slot array length would be -1.
 */
using System.Diagnostics;
using System.Threading;

[DebuggerStepThrough]
internal sealed class LazyValue<T> where T : class
{
	internal LazyValue(LazyValue<T>.ValueFactory factory, int size)
	{
		this.factory = factory;
		this.slots = new LazyValue<T>.Slot[size - 1];
	}

	private T CreateInstance()
	{
		return this.factory();
	}

	internal T GetValue()
	{
		T t = this.firstItem;
		// Taking firstItem works only if the exchange still finds the reference just read. If
		// another caller got there first, the slots are searched.
		bool flag = t == null || t != Interlocked.CompareExchange<T>(ref this.firstItem, default(T), t);
		if (flag)
		{
			t = this.TakeFromSlots();
		}
		return t;
	}

	private T TakeFromSlots()
	{
		LazyValue<T>.Slot[] array = this.slots;
		for (int i = 0; i < array.Length; i++)
		{
			T t = array[i].value;
			bool flag = t != null && t == Interlocked.CompareExchange<T>(ref array[i].value, default(T), t);
			if (flag)
			{
				return t;
			}
		}
		return this.CreateInstance();
	}

	internal void Return(T item)
	{
		if (this.firstItem == null)
		{
			this.firstItem = item;
		}
		else
		{
			this.ReturnToSlots(item);
		}
	}

	private void ReturnToSlots(T item)
	{
		LazyValue<T>.Slot[] array = this.slots;
		for (int i = 0; i < array.Length; i++)
		{
			bool flag = array[i].value == null;
			if (flag)
			{
				array[i].value = item;
				break;
			}
		}
	}

	private T firstItem;

	private readonly LazyValue<T>.Slot[] slots;

	private readonly LazyValue<T>.ValueFactory factory;

	internal delegate T ValueFactory();

	private struct Slot
	{
		internal T value;
	}
}
