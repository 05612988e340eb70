/// <summary>
/// A growable stack of ints kept in an array that Resize grows on push and shrinks on pop. PushItem
/// and Push behave the same way, and Pop throws on an empty stack.
/// </summary>
internal class IntStack
{
    private int[] items;
    private int count;

    public IntStack(int capacity)
    {
        this.items = new int[capacity];
        this.count = 0;
    }

    public IntStack()
    {
        this.items = new int[8];
        this.count = 0;
    }

    public void PushItem(int item)
    {
        this.Resize(1);
        int[] objArray = this.items;
        int index = this.count;
        this.count = index + 1;
        int num = item;
        objArray[index] = num;
    }

    public int GetCount()
    {
        return this.count;
    }

    public int GetCapacity()
    {
        return this.items.Length;
    }

    /// <summary>
    /// Replaces the array with one of exactly capacity slots and keeps the items; it does nothing
    /// when more items than that are held.
    /// </summary>
    public void Trim(int capacity)
    {
        if (this.count > capacity)
            return;
        int[] destinationArray = new int[capacity];
        System.Array.Copy((System.Array)this.items, (System.Array)destinationArray, this.count);
        this.items = destinationArray;
    }

    /// <summary>
    /// Indexes from the bottom and is bounded only by the array length, not by the count.
    /// </summary>
    public int this[int index]
    {
        get
        {
            return this.items[index];
        }
    }

    internal int Pop()
    {
        if (this.count == 0)
            throw new ProcessingException(ErrorCode.ParameterCannotBeNegative, uo.fmp(1901583758));
        int top = this.items[this.count - 1];
        // The top is read before shrinking because the shrink copies only count minus one items.
        this.Resize(-1);
        --this.count;
        return top;
    }

    internal void Push(int value)
    {
        this.Resize(1);
        int[] objArray = this.items;
        int index = this.count;
        this.count = index + 1;
        int num = value;
        objArray[index] = num;
    }

    internal void Reset()
    {
        this.count = 0;
        this.items = new int[8];
    }

    internal void Resize(int inc)
    {
        // Growth allocates twice the needed count: a full 8-slot array plus one push asks for 9
        // and gets 18.
        int num = this.count + inc;
        if (num > this.items.Length)
        {
            int[] destinationArray = new int[num * 2];
            System.Array.Copy((System.Array)this.items, 0, (System.Array)destinationArray, 0, this.count);
            this.items = destinationArray;
        }
        else
        {
            // Halves the array only when the new count is above 8 and under a third of the
            // capacity: 30 slots holding 10, popped to 9, drop to 15.
            if (num <= 8 || num >= this.items.Length / 3)
                return;
            int[] destinationArray = new int[this.items.Length / 2];
            System.Array.Copy((System.Array)this.items, 0, (System.Array)destinationArray, 0, num);
            this.items = destinationArray;
        }
    }
}
