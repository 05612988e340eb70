/*
 * Acts as an identity map between character codes and values. GetItem wraps the code it is given,
 * and GetKeyAt and GetCodeValue hand back the number they receive, only cast. GetKey and GetKeys
 * feed an entry's value back through GetKeyAt and GetKeysAt, so a key always equals its value.
 * Lookups need no stored state, so Remove, GetSlot and GetCount return fixed answers. Every other
 * operation that would write, clear or list entries throws IncorrectCMapUsageException.
 */
using System.Collections.Generic;

internal sealed class CMapTable : IIndexedIdMap, IIdMap
{
    private const string UnsupportedOperationMessage = "This operation is not supported by this CMap.";

    private CharClassMatcher matcher;

    public CMapTable(CharClassMatcher matcher)
    {
        this.matcher = matcher;
    }

    CharCodeEntry IIdMap.GetItem(uint code)
    {
        return new CharCodeEntry(code);
    }

    public bool Remove(uint code)
    {
        // Reports success without changing anything, since there are no stored entries to remove.
        return true;
    }

    public uint GetKeyAt(int index)
    {
        // The unchecked int-to-uint cast wraps negatives, so an index of -1 becomes 4294967295.
        return (uint)index;
    }

    public List<uint> GetKeysAt(int index)
    {
        // The list always holds exactly one key, equal to the index.
        return new List<uint>(new uint[] { (uint)index });
    }

    public void Store(uint code, int value)
    {
        // Each Store overload throws, because this map cannot be written to.
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public void Store(uint code, uint value)
    {
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public void Store(uint code, char value)
    {
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public void Store(uint code, long value)
    {
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public int GetCodeValue(uint code)
    {
        // The reverse cast wraps codes above int.MaxValue, so 4294967295 comes back as -1.
        return (int)code;
    }

    public uint GetKey(CharCodeEntry entry)
    {
        // The entry's value is treated as an index, and GetKeyAt maps it straight back to the same
        // number.
        return GetKeyAt(entry.GetValue());
    }

    public List<uint> GetKeys(CharCodeEntry entry)
    {
        return GetKeysAt(entry.GetValue());
    }

    public List<uint> GetAllKeys()
    {
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public void SetItem(uint code, CharCodeEntry entry)
    {
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public void Clear()
    {
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public void Compact()
    {
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public void Flush()
    {
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public bool Contains(uint code)
    {
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public void Reset()
    {
        throw new DraneZo.IncorrectCMapUsageException(UnsupportedOperationMessage);
    }

    public int GetSlot(uint code)
    {
        // Every code maps to slot 0, which matches the fixed count of 1 below.
        return 0;
    }

    public int GetCount
    {
        get
        {
            return 1;
        }
    }
}
