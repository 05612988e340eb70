/*
 * Two-way index between names and integer ids. Add2 records a name's id array and appends the name
 * to each id's list, and the lookups read from either dictionary, returning a 0 id or the
 * StringTable.gike(-259978142) string when a key is absent.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class SymbolIndex
{
    private Dictionary<string, int[]> idsByName;

    private Dictionary<int, List<string>> namesById;

    public SymbolIndex()
    {
        this.idsByName = new Dictionary<string, int[]>();
        this.namesById = new Dictionary<int, List<string>>();
    }

    public virtual int GetFirstId(string name)
    {
        return (!this.idsByName.ContainsKey(name)) ? 0 : this.idsByName[name][0];
    }

    public virtual int[] GetIds(string name)
    {
        // A missing name gets a fresh one-element array holding 0, while a known name returns the
        // stored array itself, so changing that array changes the index.
        return (!this.idsByName.ContainsKey(name)) ? new int[1] : this.idsByName[name];
    }

    public virtual string GetFirstName(int id)
    {
        return (!this.namesById.ContainsKey(id)) ? StringTable.gike(-259978142) : this.namesById[id][0];
    }

    public virtual string[] GetNames(int id)
    {
        return (!this.namesById.ContainsKey(id)) ? new string[1] { StringTable.gike(-259978142) } : this.namesById[id].ToArray();
    }

    internal void Add2(string name, int[] ids)
    {
        this.idsByName[name] = ids;
        int[] array = ids;
        foreach (int id in array)
        {
            if (!this.namesById.ContainsKey(id))
            {
                this.namesById.Add(id, new List<string>());
            }
            // An id repeated in ids appends the name once for each occurrence.
            this.namesById[id].Add(name);
        }
    }

    internal int[] GetAllIds()
    {
        int[] array = new int[this.namesById.Keys.Count];
        int num = 0;
        foreach (int key in this.namesById.Keys)
        {
            array[num++] = key;
        }
        return array;
    }
}
