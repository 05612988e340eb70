/// <summary>
/// Keeps HeapNode entries in a binary min-heap on GetLowValue, stored 1-based through an offset of
/// -1, with a capacity-by-capacity table mapping each (GetFirst, GetLast) pair to its current heap
/// index. Callers place a node at nodes[count] before Push, which sifts it up; Pop removes the root
/// and sifts the former last node down. Nodes with a negative GetFirst count as invalidated: they
/// stay in the heap, but their table cells are no longer written.
/// </summary>
internal sealed class IndexedMinHeap
{
    private HeapNode[] nodes;
    private int[] positions;
    private int count;
    private int capacity;
    public IndexedMinHeap(int capacity)
    {
        this.SetCount(0);
        this.SetCapacity(capacity);
        // Storage holds capacity squared nodes, e.g. capacity 10 gives 100 entries and 100 table
        // cells.
        int num = capacity * capacity;
        this.SetNodes(new HeapNode[num]);
        this.SetPositions(new int[num]);
    }

    internal HeapNode[] GetNodes() => this.nodes;

    internal void SetNodes(HeapNode[] value) => this.nodes = value;

    internal int[] GetPositions() => this.positions;

    internal void SetPositions(int[] value) => this.positions = value;

    internal int GetCount() => this.count;

    internal void SetCount(int value) => this.count = value;

    internal int GetCapacity() => this.capacity;

    internal void SetCapacity(int value) => this.capacity = value;

    public void Pop() {
        int offset = 0 - 1;
        int num = 1;
        // The root's pair is marked -1 in the table before the root is swapped with the last node.
        if (this.GetNodes()[offset + num].GetFirst() >= 0)
            this.GetPositions()[this.GetNodes()[offset + num].GetFirst() * this.GetCapacity() + this.GetNodes()[offset + num].GetLast()] = -1;
        this.Swap(ref this.GetNodes()[offset + num], ref this.GetNodes()[offset + this.GetCount()]);
        // count is only lowered at the end, so the strict < keeps the sift away from the last
        // slot, where the old root now sits; with count 5 only indices 1 to 4 take part.
        while (num << 1 < this.GetCount())
        {
            int index = this.GetNodes()[offset + (num << 1)].GetLowValue() < this.GetNodes()[offset + num].GetLowValue() ? num << 1 : num;
            if ((num << 1) + 1 < this.GetCount() && this.GetNodes()[offset + (num << 1) + 1].GetLowValue() < this.GetNodes()[offset + index].GetLowValue())
                index = (num << 1) + 1;
            if (index == num)
                break;
            this.Swap(ref this.GetNodes()[offset + num], ref this.GetNodes()[offset + index]);
            // The child that moved up gets its table index here; the sinking node's index is
            // written once after the loop.
            if (this.GetNodes()[offset + num].GetFirst() >= 0)
                this.GetPositions()[this.GetNodes()[offset + num].GetFirst() * this.GetCapacity() + this.GetNodes()[offset + num].GetLast()] = num;
            num = index;
        }
        if (num < this.GetCount() && this.GetNodes()[offset + num].GetFirst() >= 0)
            this.GetPositions()[this.GetNodes()[offset + num].GetFirst() * this.GetCapacity() + this.GetNodes()[offset + num].GetLast()] = num;
        int num2 = this.GetCount() - 1;
        this.SetCount(num2);
    }

    public void Push() {
        int data = 0 - 1;
        int num = this.GetCount() + 1;
        this.SetCount(num);
        int index = this.GetCount();
        // Sifts the node at index count up while its GetLowValue is smaller than its parent's at
        // index >> 1, updating each displaced parent's table cell.
        for (; index > 1 && this.GetNodes()[data + index].GetLowValue() < this.GetNodes()[data + (index >> 1)].GetLowValue(); index >>= 1)
        {
            HeapNode node = this.GetNodes()[data + index];
            this.GetNodes()[data + index] = this.GetNodes()[data + (index >> 1)];
            this.GetNodes()[data + (index >> 1)] = node;
            if (this.GetNodes()[data + index].GetFirst() >= 0)
            {
                int num2 = this.GetNodes()[data + index].GetFirst() * this.GetCapacity() + this.GetNodes()[data + index].GetLast();
                this.GetPositions()[num2] = index;
            }
        }
        this.GetPositions()[this.GetNodes()[data + index].GetFirst() * this.GetCapacity() + this.GetNodes()[data + index].GetLast()] = index;
    }

    public void InvalidateRowAndColumn(int row, int column) {
        int data = 0 - 1;
        // The table is read only as row i, column j with i < j, so pairs with row are found in
        // column row above it and in row row after it; column is handled the same way.
        for (int index = 0; index < row; ++index)
        {
            int data1 = this.GetPositions()[index * this.GetCapacity() + row];
            if (data1 >= 0)
                this.GetNodes()[data + data1].SetFirst(-1);
        }
        for (int index = row + 1; index < this.GetCapacity(); ++index)
        {
            int data1 = this.GetPositions()[row * this.GetCapacity() + index];
            if (data1 >= 0)
                this.GetNodes()[data + data1].SetFirst(-1);
        }
        for (int index = 0; index < column; ++index)
        {
            int data1 = this.GetPositions()[index * this.GetCapacity() + column];
            if (data1 >= 0)
                this.GetNodes()[data + data1].SetFirst(-1);
        }
        for (int index = column + 1; index < this.GetCapacity(); ++index)
        {
            int data1 = this.GetPositions()[column * this.GetCapacity() + index];
            if (data1 >= 0)
                this.GetNodes()[data + data1].SetFirst(-1);
        }
    }

    private void Swap(ref HeapNode first, ref HeapNode second) {
        HeapNode node = first;
        first = second;
        second = node;
    }
}
