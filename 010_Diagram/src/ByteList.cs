//Defines a specialized list of bytes.
internal sealed partial class ByteList : IByteStream, System.IDisposable
{
    //Holds the data of the list.
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Collections.Generic.List<byte> items = new System.Collections.Generic.List<byte>();

    //Retrieves the total number of items in the list.
    //
    //  The total number of items in the list.
    [System.Runtime.CompilerServices.SpecialName]
    public int GetPosition()
    {
        // The position is the count of items, so it is also the index that the next appended byte
        // will take.
        return items.Count;
    }

    //Clears out all items in the list.
    public void Clear()
    {
        items.Clear();
    }

    //Creates a new empty list.
    //
    //  The new list.
    public IByteStream Clone()
    {
        // The clone is a new empty list and copies none of the items.
        return new ByteList();
    }

    //Clears out all items in the list and releases it.
    public void Dispose()
    {
        Clear();
        // After Dispose the items list is null, so any later call on this instance fails.
        items = null;
    }

    //Retrieves an item from the list.
    //
    //  The index of the item to get.
    //  The item.
    public void TryReadByte(int index, out byte value)
    {
        // Stored bytes are encoded by position, so a byte has to be read back through DecodeValue
        // with the same index that was used when it was written.
        value = DecodeValue(items[index], index);
    }

    //Sets the value of an item in the list, growing the list as needed.
    //
    //  The index of the item to set.
    //  The value to set.
    public void SetByte(int index, ref byte value)
    {
        int count = items.Count;

        // Writing past the end pads the gap with encoded zeros. For example, with 2 items, setting
        // index 4 adds zeros at 2 and 3 and then the value at 4.
        while (true)
        {
            if (count > index)
            {
                items[index] = EncodeValue(value, index);
                break;
            }
            else if (count == index)
            {
                items.Add(EncodeValue(value, count));
                break;
            }
            else
            {
                items.Add(EncodeValue(0, count));
                count++;
            }
        }
    }
}
