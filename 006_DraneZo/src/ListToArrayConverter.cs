/*
 * Converts a deserialized value into an array when the requested type is an array type. Elements
 * are gathered through ArrayConversionHelper.Copy into a growable ObjectList, then copied into an
 * array of the element type sized exactly to the gathered count. ObjectList supports appending,
 * indexing, copying and enumeration, while its search, insert and remove members throw
 * NotSupportedException.
 */
using System.Collections.Generic;

internal sealed class ListToArrayConverter : IPredicate
{
    bool IPredicate.Test(DeserializeContext x, System.Type y, System.Func<DeserializeContext, System.Type, object> convert, out object result)
    {
        if (!y.IsArray)
        {
            // For a non-array type the converter declines: it returns false, and the out value is
            // a boxed false, not null.
            result = false;
            return false;
        }

        var itemType = y.GetElementType();
        var list = new ObjectList();

        ArrayConversionHelper.Copy(itemType, x, convert, list, true);

        // Array.CreateInstance builds an array of the runtime element type, so the result is for
        // example int[] rather than object[]; a count of zero gives an empty array.
        var arrayResult = System.Array.CreateInstance(itemType, list.Count);
        list.CopyTo(arrayResult, 0);
        result = arrayResult;
        return true;
    }

    private sealed class ObjectList : System.Collections.IList
    {
        private object[] values;

        private int count;

        public ObjectList()
        {
            Clear();
        }

        public int Add(object value)
        {
            // Capacity doubles when full: the eleventh Add grows the buffer from 10 to 20 slots,
            // and the twenty-first grows it to 40.
            if (Count == values.Length)
            {
                System.Array.Resize(ref values, values.Length * 2);
            }

            values[Count] = value;
            int result = Count;

            SetCount(result + 1);
            return result;
        }

        public void Clear()
        {
            // Clearing allocates a fresh 10-slot buffer instead of zeroing the old one, which
            // drops references to earlier items.
            values = new object[10];
            SetCount(0);
        }

        bool System.Collections.IList.Contains(object value)
        {
            throw new System.NotSupportedException();
        }

        int System.Collections.IList.IndexOf(object value)
        {
            throw new System.NotSupportedException();
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            throw new System.NotSupportedException();
        }

        void System.Collections.IList.Remove(object value)
        {
            throw new System.NotSupportedException();
        }

        void System.Collections.IList.RemoveAt(int index)
        {
            throw new System.NotSupportedException();
        }

        public bool IsFixedSize { get { return false; } }

        public bool IsReadOnly { get { return false; } }

        public object this[int index]
        {
            get
            {
                return values[index];
            }
            set
            {
                values[index] = value;
            }
        }

        public void CopyTo(System.Array array, int index)
        {
            // Only the first Count slots are copied; spare capacity is left out.
            System.Array.Copy(values, 0, array, index, Count);
        }

        public int Count { get { return count; } }

        private void SetCount(int value)
        {
            count = value;
        }

        public bool IsSynchronized { get { return false; } }

        public object SyncRoot { get { return values; } }

        public System.Collections.IEnumerator GetEnumerator()
        {
            for (var i = 0; i < Count; ++i)
            {
                yield return values[i];
            }
        }
    }
}
