/*
 * Holds an ordered list of OptionalLength values with the first two kept in fields and any further
 * ones in a list created on demand, so the count never drops below two. Indexing, insertion and
 * removal map list positions onto that split: index 0 and 1 go to the fields, index n from 2 up
 * goes to rest[n - 2]. Prepending and inserting near the front shift values between the fields and
 * the list, and removal refuses to go below two items. A nested enumerator walks the same
 * positions through the public getters and indexer.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Base class for a list of <see cref="OptionalLength"/> values that always holds at least two items
/// </summary>
abstract class CssValueList : IEnumerable<OptionalLength>
{
	OptionalLength first;
	OptionalLength second;

	/// <summary>
	/// Items from index 2 onward; stays null until something is appended, prepended or inserted,
	/// and GetCount treats null and empty alike.
	/// </summary>
	List<OptionalLength> rest;

	protected CssValueList(OptionalLength first, OptionalLength second)
	{
		this.first = first; this.second = second;
	}

	public OptionalLength GetFirst()
	{
		return first;
	}

	public void SetFirst(OptionalLength value)
	{
		first = value;
	}

	public OptionalLength GetSecond()
	{
		return second;
	}

	public void SetSecond(OptionalLength value)
	{
		second = value;
	}

	public OptionalLength this[int index]
	{
		get
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", index, CommonErrorMessages.IndexMustBeNonNegative);
			}

			if (index >= GetCount())
			{
				throw new ArgumentOutOfRangeException("index", index, CommonErrorMessages.IndexMustNotExceedLastIndex);
			}

			if (index == 0)
			{
				return first;
			}

			if (index == 1)
			{
				return second;
			}

			return rest[index - 2];
		}
		set
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", index, CommonErrorMessages.IndexMustBeNonNegative);
			}

			if (index >= GetCount())
			{
				throw new ArgumentOutOfRangeException("index", index, CommonErrorMessages.IndexMustNotExceedLastIndex);
			}

			if (index == 0)
			{
				first = value;
				return;
			}

			if (index == 1)
			{
				second = value;
				return;
			}

			rest[index - 2] = value;
		}
	}

	public void Append(OptionalLength value)
	{
		if (rest == null)
		{
			rest = new List<OptionalLength>();
		}

		rest.Add(value);
	}

	/// <summary>
	/// Shifts every item one place right. Example: [a, b, c] with x prepended gives first = x,
	/// second = a, rest = [b, c].
	/// </summary>
	public void Prepend(OptionalLength value)
	{
		if (rest == null)
		{
			rest = new List<OptionalLength>();
		}

		rest.Insert(0, second);
		second = first;
		first = value;
	}

	/// <summary>
	/// index equal to the count appends, so the valid range is 0 to GetCount() inclusive. Example:
	/// inserting at 3 into [a, b, c, d] becomes rest.Insert(1, value), giving [a, b, c, value, d].
	/// </summary>
	public void Insert(int index, OptionalLength value)
	{
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException("index", index, CommonErrorMessages.IndexMustBeNonNegative);
		}

		if (index > GetCount())
		{
			throw new ArgumentOutOfRangeException("index", index, CommonErrorMessages.IndexMustNotExceedLastIndex);
		}

		if (index == GetCount())
		{
			Append(value);
			return;
		}

		if (index == 0)
		{
			Prepend(value);
			return;
		}

		// Inserting at 1 pushes the old second item to the front of rest, leaving first untouched.
		if (index == 1)
		{
			if (rest == null)
			{
				rest = new List<OptionalLength>();
			}

			rest.Insert(0, second);
			second = value;

			return;
		}

		if (rest == null)
		{
			rest = new List<OptionalLength>();
		}

		rest.Insert(index - 2, value);
	}

	public OptionalLength RemoveAt(int index)
	{
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException("index", index, CommonErrorMessages.IndexMustBeNonNegative);
		}

		if (index >= GetCount())
		{
			throw new ArgumentOutOfRangeException("index", index, CommonErrorMessages.IndexMustNotExceedLastIndex);
		}

		// Thrown for every index once only two items remain, so after this check rest holds at
		// least one item and rest[0] is safe below.
		if (GetCount() == 2)
		{
			throw new InvalidOperationException(CommonErrorMessages.ComponentValueListMustNeverHaveLessThanTwoItems);

			/*
			 * NOTE:
			 * We are not going to allow removing the two first items
			 * WITHOUT inserting something else in its place.
			 *
			 * This restriction lets us avoid testing the existence of the
			 * first two items after the check on "index" argument.
			 */
		}

		OptionalLength ret;

		// Example: removing index 0 from [a, b, c] returns a and leaves first = b, second = c,
		// rest empty.
		if (index == 0)
		{
			ret = first;
			first = second;
			second = rest[0];
			rest.RemoveAt(0);
		}
		else if (index == 1)
		{
			ret = second;
			second = rest[0];
			rest.RemoveAt(0);
		}
		else
		{
			ret = rest[index - 2];
			rest.RemoveAt(index - 2);
		}

		return ret;
	}

	public int GetCount()
	{
		if (CollectionHelpers.IsEmpty(rest))
		{
			return 2;
		}

		return 2 + rest.Count;
	}

	/// <summary>
	/// Serializes each item with SerializeDefault, one per line in list order.
	/// </summary>
	public override string ToString()
	{
		System.Text.StringBuilder sb = StringBuilderPool.Acquire();

		sb.Append(first.SerializeDefault());
		sb.Append(System.Environment.NewLine);

		sb.Append(second.SerializeDefault());

		if (!CollectionHelpers.IsEmpty(rest))
		{
			foreach (OptionalLength item in rest)
			{
				sb.Append(System.Environment.NewLine);
				sb.Append(item.SerializeDefault());
			}
		}

		return StringBuilderPool.Release(sb);
	}

	public static bool AreEqual(CssValueList a, CssValueList b)
	{
		if ((object)a == (object)b)
		{
			return true;
		}

		if ((a == null) || (b == null))
		{
			return false;
		}

		// Equal counts mean that once both lists are past the empty check they have the same
		// length, so b.rest[i] stays in range in the loop below.
		if (a.GetCount() != b.GetCount())
		{
			return false;
		}

		if (a.first != b.first)
		{
			return false;
		}

		if (a.second != b.second)
		{
			return false;
		}

		if (CollectionHelpers.IsEmpty(a.rest) && CollectionHelpers.IsEmpty(b.rest))
		{
			return true;
		}

		for (int i = 0; i < a.rest.Count; i++)
		{
			OptionalLength aItem = a.rest[i];
			OptionalLength bItem = b.rest[i];

			if (aItem != bItem)
			{
				return false;
			}
		}

		return true;
	}

	public IEnumerator<OptionalLength> GetEnumerator()
	{
		return new ValueEnumerator(this);
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// State in currentIndex: -1 before the first item, 0 and 1 on the two fields, 2 and up on rest
	/// through the indexer, and -2 after the end, where MoveNext keeps returning false until Reset.
	/// Outside the items, Current holds the Default named-colour keyword value.
	/// </summary>
	sealed class ValueEnumerator : IEnumerator<OptionalLength>
	{
		readonly CssValueList owner;

		OptionalLength currentItem;
		int currentIndex;

		internal ValueEnumerator(CssValueList owner)
		{
			this.owner = owner;

			currentIndex = -1;

			currentItem = OptionalLength.FromKeyword(PackedColor.NamedColors.Default);
		}

		public bool MoveNext()
		{
			if (currentIndex == -2)
			{
				currentItem = OptionalLength.FromKeyword(PackedColor.NamedColors.Default);

				return false;
			}

			if (currentIndex == -1)
			{
				currentItem = owner.GetFirst();
				currentIndex = 0;

				return true;
			}

			if (currentIndex == 0)
			{
				currentItem = owner.GetSecond();
				currentIndex = 1;

				return true;
			}

			// Example: with three items, MoveNext from index 1 moves to index 2; the next call
			// finds 2 >= 2 and ends the walk.
			if (currentIndex >= owner.GetCount() - 1)
			{
				currentIndex = -2;
				currentItem = OptionalLength.FromKeyword(PackedColor.NamedColors.Default);

				return false;
			}

			currentIndex++;
			currentItem = owner[currentIndex];

			return true;
		}

		public void Dispose()
		{
			/*
			 * NOTE:
			 * No implementation necessary
			 */
		}

		public void Reset()
		{
			currentIndex = -1;
			currentItem = OptionalLength.FromKeyword(PackedColor.NamedColors.Default);
		}

		public OptionalLength Current
		{
			get
			{
				return currentItem;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			get
			{
				return currentItem;
			}
		}
	}
}
