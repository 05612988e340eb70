using System;
using System.Collections;
using System.Collections.Generic;

internal partial class ObjectList
{
    /// <summary>
    /// The list of elements in this ObjectList.
    /// </summary> 
    protected internal object[] Elements = new object[0];

    /// <summary>
    /// The total number of elements in this ObjectList.
    /// </summary>   
    protected internal int Size;

    /// <summary>
    /// The current version of this ObjectList.
    /// </summary>    
    [NonSerialized()]
    protected internal int ModCount;

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectList"/> class without
    /// setting the initial size.
    /// </summary>
	public ObjectList()
	{
	}

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectList"/> class with a
    /// specified initial size.
    /// </summary>
    /// <param name="initialSize">Initial size of the ObjectList.</param>
	protected ObjectList(int initialSize, int b)
	{
		// A negative size is rejected here; zero is allowed and gives an empty backing array.
		if (initialSize < 0)
		{
            throw new ArgumentException("Illegal Capacity: "+ initialSize);
		}
		Elements = new object[initialSize];  
        // The second argument is stored as is in GrowthIncrement.
        GrowthIncrement = b;
	}

    /// <summary>
    /// Gets the total number of elements in the whole ObjectList.
    /// </summary>
    /// <returns>The ObjectList's total number of elements.</returns>
	public virtual int Count()
	{
		return Size;
	}

    /// <summary>
    /// Returns the total number of elements that the ObjectList can currently hold.
    /// </summary>
	public virtual int Capacity() 
	{
		return Elements.Length;			
	}

    /// <summary>
    /// Makes sure that the ObjectList can hold at least the given number of elements.
    /// </summary>
    public virtual void EnsureCapacity(int minCapacity)
    {
        // EnsureCapacity counts as a change to ModCount even though Size stays the same.
        ModCount++;
        Grow(minCapacity);
    }

    /// <summary>
    /// Sets the number of elements, clearing the ones beyond the new size.
    /// </summary>
    public virtual void SetSize(int newSize)
    {
        ModCount++;
        // When shrinking, slots from newSize up to the old Size are set to null so the list stops
        // holding those references.
        if (newSize > Size)
            Grow(newSize);
        else
            for (int i = newSize; i < Size; i++)
                Elements[i] = null;
        Size = newSize;
    }

    /// <summary>
    /// Inserts an element to the end of this ObjectList.
    /// </summary>
	public virtual void Add(Object obj)
	{
		ModCount++;
		// Grow is given the size needed after the append, before the write at index Size.
		Grow(Size+1);
		Elements[Size++] = obj;
	}

    /// <summary>
    /// Appends an element to the end of this ObjectList.
    /// </summary>
	public virtual bool AddItem(Object a)
	{
		ModCount++;
		Grow(Size+1);
		Elements[Size++] = a;
		return true;
	}

    /// <summary>
    /// Retrieves the element at the specified index of the ObjectList.
    /// </summary>
	public virtual object GetAt(int index)
	{
        // Only the upper bound is checked. A negative index fails on the array access itself,
        // which also throws IndexOutOfRangeException.
        if (index >= Size)
		{
            throw new IndexOutOfRangeException(index + " >= " + Size);
		}		
		return Elements[index];
    }

    public virtual object ItemAt(int index)
    {
        if (index >= Size)
        {
            throw new IndexOutOfRangeException(index + "");
        }
        return Elements[index];
    }

    /// <summary>
    /// The element comes first and the index second, the reverse of Insert. Replacing in place
    /// leaves Size and ModCount unchanged.
    /// </summary>
    public virtual void SetAt(Object a, int b)
    {
        int i = b;
        if (i >= Size)
        {
            throw new IndexOutOfRangeException(b + " >= " + Size);
        }
        Elements[b] = a;
    }

    /// <summary>
    /// Returns the element that was replaced. Size and ModCount stay unchanged.
    /// </summary>
    public virtual object Exchange(int a, Object b)
    {
        int i = a;
        if (i >= Size)
        {
            throw new IndexOutOfRangeException(a + "");
        }
        Object result = Elements[a];
        Elements[a] = b;
        return result;
    }

	public virtual bool Remove(Object a)
	{
		ModCount++;
		// Matching uses IndexOf, so the first equal element from the front is removed and later
		// duplicates stay.
		int i = IndexOf(a);
		if(i >= 0)
		{                       
			RemoveAt(i);
			return true;
		}
		return false;
	}

    /// <summary>
    /// Removes all elements from this ObjectList, leaving it with zero items.
    /// </summary>
	public virtual void Clear()
	{
		ModCount++;
		// The slots are set to null but the backing array keeps its capacity.
		for(int i=0; i< Size; i++)
			Elements[i] = null;
		Size = 0;
	}

    /// <summary>
    /// Returns the index of the given element.
    /// </summary>
    public virtual int IndexOf(Object a)
    {
        return IndexOf(a, 0);
    }

    public virtual int LastIndexOf(Object a)
    {
        // On an empty list this passes -1, so neither loop runs and the result is -1 with no
        // exception.
        return LastIndexOf(a, Size - 1);
    }

    /// <summary>
    /// Inserts an element at the given position in this ObjectList
    /// </summary>
    /// <exception cref="IndexOutOfRangeException">When the index parameter is out of bounds.</exception>
    public virtual void InsertAt(Object element, int index)
	{
		ModCount++;
		// index == Size is allowed and appends. Array.Copy handles the overlapping shift within
		// the same array.
		if(index > Size)
            throw new IndexOutOfRangeException(index + " > " + Size);
		Grow(Size+1);
		Array.Copy(Elements, index, Elements, index + 1, Size - index);
		Elements[index] = element;
		Size++;
	}

    /// <summary>
    /// Removes the element at the given index.
    /// </summary>
    /// <exception cref="IndexOutOfRangeException">When the index parameter is out of bounds.</exception>
	public virtual void RemoveAt(int index)
	{
		ModCount++;
		if(index >= Size)
			throw new IndexOutOfRangeException(index + " >= " + Size);
		else if (index < 0)
			throw new IndexOutOfRangeException(index + "");

		// Example: with Size 5 and index 1, elements 2..4 move down to 1..3, then slot 4 is set to
		// null.
		int numToMove = Size - index - 1;
		if (numToMove > 0) 
        {
            Array.Copy(Elements, index + 1, Elements, index, numToMove);
        }
        Elements[--Size] = null;
	}

    /// <summary>
    /// Removes and returns the element at the given index.
    /// </summary>
    /// <exception cref="IndexOutOfRangeException">When the index parameter is out of bounds.</exception>
    public virtual Object Take(int index)
    {
        ModCount++;
        if (index >= Size)
            throw new IndexOutOfRangeException(index + "");
       
        // Same as RemoveAt, but the removed element is returned.
        Object result = Elements[index];
        int numToMove = Size - index - 1;
        if (numToMove > 0) 
        {
            Array.Copy(Elements, index + 1, Elements,index, numToMove);
        }
        Elements[--Size] = null;

        return result;
    }

    /// <summary>
    /// Determines if a given element is contained in this ObjectList.
    /// Element comparison is done by using the <code>Equals</code> method.
    /// </summary>
	public virtual bool Contains(Object a)
	{
        return IndexOf(a, 0) >= 0;
	}

    public virtual void Reset2()
    {
        Clear();
    }

    /// <summary>
    /// Returns an object that can be used to iterate through the elements in the
    /// whole ObjectList.
    /// </summary>
	public virtual System.Collections.Generic.IEnumerator<object> GetEnumerator()
	{
		return new Enumerator2<object>(this);
	}

    /// <summary>
    /// Copies the elements of this ObjectList to an array.		
    /// </summary>
	public virtual void CopyTo(object[] targetArray)
	{
		System.Array.Copy(Elements, 0, targetArray, 0, Size);
	}

    /// <summary>
    /// Returns the first element of the whole ObjectList
    /// </summary>
    public virtual object GetFirst()
    {
        if (Size == 0)
            throw new System.InvalidOperationException("Stack is empty");

        return Elements[0];
    }


    /// <summary>
    /// Returns the last element of the ObjectList
    /// </summary>
    public virtual object GetLast()
    {
        if (Size == 0)
            throw new System.InvalidOperationException("Stack is empty");

        return Elements[Size - 1];
    }

    /// <summary>
    /// Returns the last element of the ObjectList
    /// </summary>
    public virtual object Peek()
    {
        // Peek throws IndexOutOfRangeException when empty, while GetFirst and GetLast throw
        // InvalidOperationException.
        int lastElem = Count();

        if (lastElem == 0)
            throw new System.IndexOutOfRangeException("Stack is empty");

        return GetAt(lastElem - 1); ;
    }

    /// <summary>
    /// Removes and returns the last element of the ObjectList
    /// </summary>
    public virtual object Pop()
    {
        // The count is read before Peek. Peek throws on an empty list, so RemoveAt never receives
        // -1.
        int lastElem = Count();
        object oret = Peek();
        RemoveAt(lastElem - 1);
        return oret;
    }

    /// <summary>
    /// Adds a element to the end of the ObjectList
    /// </summary>
    public virtual object Push(Object a)
    {
        this.Add(a);

        return a;
    }

    /// <summary>
    /// Returns the index of the given element searching from the last
    /// to the fiarst one.
    /// </summary>
    public virtual int Search(Object obj)
    {
        int pos = LastIndexOf(obj);

        // This is a 1-based distance from the top. With 5 elements, a match at index 4 gives 1 and
        // a match at index 0 gives 5.
        if (pos >= 0)
            return Count() - pos;
        else
            return -1;
    }

    /// <summary>
    /// Returns the boolean value determining if the ObjectList is empty o not
    /// </summary>
    public virtual bool IsEmpty()
    {
        return (this.Count() == 0);
    }


    #region Overriden object methods

    public override String ToString()
    {
        return base.ToString();
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override bool Equals(Object o)
    {
        return base.Equals(o);
    }
    #endregion
    
    internal static class ArrayHelpers
    {

        /// <summary>
        /// newSize must be at least items.Length, or Array.Copy throws. Extra slots keep their
        /// default value.
        /// </summary>
        internal static T[] CopyResized<T>(T[] items, int newSize)
        {
            T[] returnValue = new T[newSize];
            System.Array.Copy(items, returnValue, items.Length);
            return returnValue;
        }


        /// <summary>
        /// end is exclusive. For example, start 2 and end 5 copy 3 elements.
        /// </summary>
        internal static T[] CopyRange<T>(T[] items, int start, int end)
        {
            int length = end - start;
            T[] returnValue = new T[length];
            System.Array.Copy(items, start, returnValue, 0, length);
            return returnValue;
        }

        internal static void Fill<T>(T[] array, T value)
        {
            for (int i = 0; i < array.Length; i++)
                array[i] = value;
        }

        /// <summary>
        /// end is exclusive, the same as CopyRange.
        /// </summary>
        internal static void FillRange<T>(T[] array, int start, int end, T value)
        {
            for (int i = start; i < end; i++)
                array[i] = value;
        }
    }

    /// <summary>
    /// Removes the half-open range [a, b). Example: with Size 6, a=1 and b=3, elements 3..5 move to
    /// 1..3, Size becomes 4, and slots 4 and 5 are set to null.
    /// </summary>
    protected internal virtual void RemoveRange(int a, int b)
    {
        ModCount++;
        int num = Size - b;
        System.Array.Copy(Elements, b, Elements, a, num);
        int i = Size - (b - a);
        while (Size != i)
            Elements[--Size] = null;
    }

    public virtual int IndexOf(Object a, int b)
	{		
		// A null argument is matched by reference. Otherwise the argument's Equals is used, so
		// stored nulls never break the comparison.
		if(a == null)
		{
			for(int j=b; j< Size; j++)
			{
				if(Elements[j] == null)				
					return j;		
			}
		}
		else
		{
			for(int j=b; j< Size; j++)
			{
				if(a.Equals(Elements[j]))
					return j;	
			}           
		}
			
		return -1;
	}

    /// <summary>
    /// Searches backward from b inclusive. b &gt;= Size throws. The lock covers only this method.
    /// </summary>
    public virtual int LastIndexOf(Object a, int b)
	{
        lock (this)
        {
            if (b >= Size)
                throw new
                    IndexOutOfRangeException(b + " >= " + Size);

            if (a == null)
            {
                for (int i = b; i >= 0; i--)
                {
                    if (Elements[i] == null)
                        return i;
                }
            }
            else
            {
                for (int i = b; i >= 0; i--)
                {
                    if (a.Equals(Elements[i]))
                        return i;
                }
            }
            return -1;
        }
	}

    public virtual void Insert(int index, Object value)
    {
        this.InsertAt(value, index);
    }

    public virtual bool RemoveValue(Object a)
    {
        return this.Remove(a);
    }

    public virtual bool InsertRange(int a, ICollection<object> collection)
    {
        ModCount++;
        if (a < 0 || a > Size)
            throw new System.IndexOutOfRangeException(a + "");

        // The collection is copied into a separate array first, so its count is fixed before any
        // shifting.
        Object[] array = new Object[collection.Count];

        collection.CopyTo(array, 0);
        int count = array.Length;
        Grow(Size + count);
        // Example: with Size 3, a=1 and 2 new items, the 2 tail elements move from 1 to 3 before
        // the new items fill 1..2.
        int newIndex = Size - a;
        if (newIndex > 0)
            System.Array.Copy(Elements, a, Elements, a + count, newIndex);
        System.Array.Copy(array, 0, Elements, a, count);
        Size += count;

        // Returns true only when at least one element was inserted.
        return count != 0;
    }

#region Nuevos
    protected internal int GrowthIncrement;

    private sealed class Enumerator2<T> : IEnumerator<T>
    {
        ObjectList list;

        internal int Index;

        public Enumerator2(ObjectList owner)
        {
            list = owner;
            Index = 0;
        }

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            int current = Index++;
            bool result = current < list.Size;
            return result;
        }

        public void Reset()
        {
            Index = 0;
        }

        public T Current
        {
            get
            {
                if (Index > 0 && Index <= list.Size)
                {
                    return (T)list.Elements[Index - 1];
                }
                throw new IndexOutOfRangeException("No more nodes");
            }
        }

        Object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }
    }

#endregion
}
