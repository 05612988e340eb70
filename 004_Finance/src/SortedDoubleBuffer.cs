using System;

/// <summary>
/// Keeps a limited number of values in sorted order.
/// </summary>
internal sealed class SortedDoubleBuffer
{
	internal int capacity;
	internal double[] samples;
	internal int count;
	internal bool descending;

	/// <summary>
	/// Constructor.
	/// </summary>
	public SortedDoubleBuffer(int length, bool direction)
	{
		// A length of 0 makes the first Insert throw IndexOutOfRangeException, since it writes to
		// samples[0] unchecked.
		capacity = length;
		descending = direction;
		samples = new double[length];
	}

	/// <summary>
	/// Gets the double value.
	/// </summary>
	/// <returns>Returns the double value.</returns>
	public double this[int index]
	{
		get { return samples[index]; }
	}

	/// <summary>
	/// Inserts a value, keeping the list sorted.
	/// </summary>
	public void Insert(double value)
	{
		int i, lower, upper, imid;

		// The first value is stored as is; every later branch assumes at least one element.
		if (count == 0)
		{
			samples[count++] = value;
			return;
		}


		if (descending == true)
		{
			// allow dups
			// put in list sorted descending with 1st element highest
			if (capacity == 1)
			{
				// only 1 element, save if new larger value found
				if (samples[0] < value)
				{
					samples[0] = value;
				}
				return;
			}

			// A value equal to the head is put before it, so among equal values the newest comes
			// first.
			if (samples[0] <= value)
			{
				// most common case where value is > than any previous

				InsertAt(0, value);	 // add to head of list

				return;
			}
			else
			{
				// When the buffer is full, a value that is no better than the last one is dropped.
				if (samples[count - 1] >= value)
				{
					// least common case, less than any previous value
					// when array is at capacity ignore it
					if (count != capacity) samples[count++] = value;
					return;
				}
				else
				{
					if (count == 2)
					{
						InsertAt(1, value);
						return;
					}
					else
					{
						// cases in middle do a binary search
						lower = 1;
						// Both ends are already known to bracket the value, so only indices 1
						// through count-2 are searched; for example, with count 4 only indices 1
						// and 2 are checked.
						upper = count - 2;
						i = 0;
						while (lower <= upper)
						{
							i = (lower + upper) / 2;
							if (samples[i] == value)
							{
								// dups are allowed, treat equal as greater
								InsertAt(i, value);
								return;
							}
							if (samples[i] > value) lower = i + 1; else upper = i - 1;
						}
						// If the search ends on a larger neighbour, the value goes after it, which
						// keeps the order descending.
						if (samples[i] > value) i++;
						InsertAt(i, value);
						return;
					}
				}
			}
		}	// descending is true
		// descending is false
		// allow dups
		// put in list sorted ascending with 1st element lowest
		if (capacity == 1)
		{
			// only 1 element, save if new smaller value found
			if (samples[0] > value)
			{
				samples[0] = value;
			}
			return;
		}

		if (samples[0] >= value)
		{
			// most common case where value is < than any previous

			InsertAt(0, value);	 // add to head of list

			return;
		}
		else
		{
			if (samples[count - 1] <= value)
			{
				// least common case, greater than any previous value
				// when array is at capacity ignore it
				if (count != capacity) samples[count++] = value;
				return;
			}
			else
			{
				if (count == 2)
				{
					InsertAt(1, value);
					return;
				}
				else
				{
					// cases in middle do a binary search
					imid = 1;
					upper = count - 2;
					i = 0;
					while (imid <= upper)
					{
						i = (imid + upper) / 2;
						if (samples[i] == value)
						{
							// dups are allowed, treat equal as less
							InsertAt(i, value);
							return;
						}
						if (samples[i] > value) upper = i - 1; else imid = i + 1;
					}
					// Mirror of the descending case: step past a smaller neighbour so the order
					// stays ascending.
					if (samples[i] < value) i++;
					InsertAt(i, value);
					return;
				}
			}
		}
	}  // end of function Insert

	/// <summary>
	/// Adds an element to the list.
	/// </summary>
	private void InsertAt(int i, double value)
	{
		// When full, the shift moves one element fewer, so the last value is overwritten and drops
		// out; count stays at capacity.
		if (count == capacity)
		{
			// at limit, the last value drops out
			Array.Copy(samples, i, samples, i + 1, count - i - 1);
		}    // count == capacity i.e. you are at your limit
		else
		{
			// not at limit, increment count
			Array.Copy(samples, i, samples, i + 1, count - i);
			count++;
		}

		samples[i] = value;

	}    // end of InsertAt
}
