using System;
using System.Collections;
using System.Collections.Generic;
using Aspose;

internal sealed partial class EntryCollection : IReadOnlyCollection<BoundValueSet>, IEnumerable<BoundValueSet>, IEnumerable, IKeywordValue
{
    private sealed partial class EntryEnumerator : IEnumerator<BoundValueSet>, IEnumerator, IDisposable
    {
        private readonly EntryCollection owner;

        private BoundValueSet current;

        private int index;

        public BoundValueSet Current => current;

        internal EntryEnumerator(EntryCollection collection)
        {
            owner = collection;
            index = 0;
            current = null;
        }

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            if (index >= owner.Count)
            {
                current = null;
                return false;
            }
            index++;
            current = owner[index];
            return true;
        }

        public void Reset()
        {
            index = 0;
            current = null;
        }
    }

    private readonly Dictionary<string, BoundValueSet> entries;

    private readonly List<EntryRecord> records;

    public int Count => entries.Count;

    public IEnumerator<BoundValueSet> GetEnumerator()
    {
        return new EntryEnumerator(this);
    }

    public EntryCollection()
    {
        entries = new Dictionary<string, BoundValueSet>();
        records = new List<EntryRecord>();
    }

    public EntryCollection(int capacity)
    {
        entries = new Dictionary<string, BoundValueSet>(capacity);
        records = new List<EntryRecord>(capacity);
    }
}
