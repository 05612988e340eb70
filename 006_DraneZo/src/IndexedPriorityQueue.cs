/// <summary>
/// Min-heap of HeapEntry ordered by cost, with a table mapping a (row, column) key to each entry's
/// heap slot. The logic uses 1-based slots, shifted into the arrays by an offset of -1. An entry
/// with a negative row counts as cleared: it stays in the heap, but its slot is no longer tracked.
/// Callers write a new entry into the array before calling Insert, and read a removed one after
/// calling RemoveMin.
/// </summary>
internal sealed class IndexedPriorityQueue
{
    HeapEntry[] heap;

    int[] positions;

    int count;

    int width;

    public IndexedPriorityQueue(int size)
    {
        this.SetCount(0);
        this.SetWidth(size);

        // Both arrays are sized width squared, so any row and column below width map to the key
        // row * width + column.
        int numLinkings = size * size;
        this.SetHeap(new HeapEntry[numLinkings]);
        this.SetPositions(new int[numLinkings]);
    }

    public HeapEntry[] GetHeap()
    {
        return this.heap;
    }

    public void SetHeap(HeapEntry[] entries)
    {
        this.heap = entries;
    }

    public int[] GetPositions()
    {
        return this.positions;
    }

    public void SetPositions(int[] idxArr)
    {
        this.positions = idxArr;
    }

    public int GetCount()
    {
        return this.count;
    }

    public void SetCount(int heapSize)
    {
        this.count = heapSize;
    }

    public int GetWidth()
    {
        return this.width;
    }

    public void SetWidth(int size)
    {
        this.width = size;
    }

    /// <summary>
    /// Count must be at least one. After the call, the removed minimum sits at array index
    /// GetCount(), just past the live heap.
    /// </summary>
    public void RemoveMin()
    {
        var offset = -1;

        var index = 1;

        if (this.GetHeap()[offset + index].GetRow() >= 0)
        {
            // The root is leaving the heap, so its key no longer points to any slot.
            this.GetPositions()[(this.GetHeap()[offset + index].GetRow() * this.GetWidth()) + this.GetHeap()[offset + index].GetColumn()] = -1;
        }

        this.Swap(ref this.GetHeap()[offset + index], ref this.GetHeap()[offset + this.GetCount()]);
        int minIndex;
        // Only children below count are compared, which keeps the old root, now in the last slot,
        // out of the sift-down. With count 5, slot 1 compares children 2 and 3, and slot 2 then
        // compares only child 4.
        while ((index << 1) < this.GetCount())
        {
            minIndex = (this.GetHeap()[offset + (index << 1)].GetCost() < this.GetHeap()[offset + index].GetCost()) ? (index << 1) : index;

            if (((index << 1) + 1) < this.GetCount())
            {
                if (this.GetHeap()[offset + (index << 1) + 1].GetCost() < this.GetHeap()[offset + minIndex].GetCost())
                {
                    minIndex = (index << 1) + 1;
                }
            }

            if (minIndex == index)
            {
                break;
            }

            this.Swap(ref this.GetHeap()[offset + index], ref this.GetHeap()[offset + minIndex]);
            // Records the slot of the child that moved up; the slot of the sinking entry is
            // recorded once, after the loop.
            if (this.GetHeap()[offset + index].GetRow() >= 0)
            {
                this.GetPositions()[(this.GetHeap()[offset + index].GetRow() * this.GetWidth()) + this.GetHeap()[offset + index].GetColumn()] = index;
            }

            index = minIndex;
        }

        if (index < this.GetCount() && this.GetHeap()[offset + index].GetRow() >= 0)
        {
            this.GetPositions()[(this.GetHeap()[offset + index].GetRow() * this.GetWidth()) + this.GetHeap()[offset + index].GetColumn()] = index;
        }

        int newHeapSize = this.GetCount() - 1;
        this.SetCount(newHeapSize);
    }

    /// <summary>
    /// The new entry must already be stored at array index GetCount(). Count is raised, and the
    /// entry moves up while its cost is below its parent's.
    /// </summary>
    public void Insert()
    {
        var offset = -1;

        int index = this.GetCount() + 1;

        this.SetCount(index);

        int parent = this.GetCount();

        while (parent > 1)
        {
            if (this.GetHeap()[offset + parent].GetCost() >= this.GetHeap()[offset + (parent >> 1)].GetCost())
            {
                break;
            }

            var tempValue = this.GetHeap()[offset + parent];
            this.GetHeap()[offset + parent] = this.GetHeap()[offset + (parent >> 1)];
            this.GetHeap()[offset + (parent >> 1)] = tempValue;

            if (this.GetHeap()[offset + parent].GetRow() >= 0)
            {
                int surrogate = (this.GetHeap()[offset + parent].GetRow() * this.GetWidth()) + this.GetHeap()[offset + parent].GetColumn();
                this.GetPositions()[surrogate] = parent;
            }

            parent >>= 1;
        }

        this.GetPositions()[(this.GetHeap()[offset + parent].GetRow() * this.GetWidth()) + this.GetHeap()[offset + parent].GetColumn()] = parent;
    }

    /// <summary>
    /// Marks every queued entry whose key pairs rowIndex or colIndex with another index as cleared,
    /// without removing it from the heap. Keys are read with the smaller index first: with width 4
    /// and rowIndex 2, it checks keys (0,2), (1,2) and (2,3), which are table cells 2, 6 and 11.
    /// </summary>
    public void ClearLinked(int rowIndex, int colIndex)
    {
        int offset = -1;

        for (var i = 0; i < rowIndex; i++)
        {
            int index = this.GetPositions()[(i * this.GetWidth()) + rowIndex];

            if (index >= 0)
            {
                this.GetHeap()[offset + index].SetRow(-1);
            }
        }

        for (var i = rowIndex + 1; i < this.GetWidth(); i++)
        {
            int index = this.GetPositions()[(rowIndex * this.GetWidth()) + i];
            if (index >= 0)
            {
                this.GetHeap()[offset + index].SetRow(-1);
            }
        }

        for (var i = 0; i < colIndex; i++)
        {
            int index = this.GetPositions()[(i * this.GetWidth()) + colIndex];
            if (index >= 0)
            {
                this.GetHeap()[offset + index].SetRow(-1);
            }
        }

        for (var i = colIndex + 1; i < this.GetWidth(); i++)
        {
            int index = this.GetPositions()[(colIndex * this.GetWidth()) + i];
            if (index >= 0)
            {
                this.GetHeap()[offset + index].SetRow(-1);
            }
        }
    }

    private void Swap(ref HeapEntry a, ref HeapEntry b)
    {
        var temp = a;
        a = b;
        b = temp;
    }
}
