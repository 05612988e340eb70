/// <summary>
/// Fixed-capacity object pool with one fast firstItem slot plus size−1 array slots. It creates an
/// object through the factory when all slots are empty and drops returned items when all slots are
/// full.
/// </summary>
internal sealed class ObjectPool2<T> where T : class
{
	internal delegate T Factory();

	private struct Slot
	{
		internal T instance;
	}

	private T firstItem;

	private readonly Slot[] items;

	private readonly Factory factory;

	internal ObjectPool2(Factory factory, int size)
	{
		this.factory = factory;
		// firstItem counts as one slot, hence size−1. A size of 1 leaves only firstItem, and a
		// size of 0 gives a negative length, which throws OverflowException.
		items = new Slot[size - 1];
	}

	private T CreateInstance()
	{
		return factory();
	}

	internal T Rent()
	{
		T result = firstItem;
		if (result != null)
		{
			firstItem = null;
			return result;
		}
		// Scans the slots in order and takes the first filled one; the factory runs only when
		// every slot is empty.
		return RentSlow();
	}

	private T RentSlow()
	{
		Slot[] array = items;
		for (int i = 0; i < array.Length; i++)
		{
			T instance = array[i].instance;
			if (instance != null)
			{
				array[i].instance = null;
				return instance;
			}
		}
		return CreateInstance();
	}

	internal void Return(T item)
	{
		if (firstItem == null)
		{
			firstItem = item;
		}
		else
		{
			ReturnSlow(item);
		}
	}

	private void ReturnSlow(T item)
	{
		Slot[] array = items;
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].instance == null)
			{
				array[i].instance = item;
				// If no slot is free, the loop ends without storing, so the item is not kept.
				break;
			}
		}
	}

	/// <summary>
	/// Conditional("DEBUG") removes calls to this method from code compiled without DEBUG defined.
	/// </summary>
	[System.Diagnostics.Conditional("DEBUG")]
	internal void ValidatePair(T first, T second)
	{
	}

	[System.Diagnostics.Conditional("DEBUG")]
	private void Validate(object item)
	{
		Slot[] array = items;
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].instance == null)
			{
				break;
			}
		}
	}
}
