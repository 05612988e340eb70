/*
 * Gives read access to a ycc value, three CodeIndexTable references and a list of NodeCollection2
 * items, all held in protected fields that this class only reads. Position and index pass straight
 * to the IndexedItem2 base.
 */
using System.Collections.Generic;

internal class ItemCollection9 : IndexedItem2
{
    protected ycc Primary;

    protected CodeIndexTable First;

    protected CodeIndexTable Second;

    protected CodeIndexTable Third;

    protected List<NodeCollection2> Items = new List<NodeCollection2>();

    internal ItemCollection9(long position, int index) : base(position, index)
    {
    }

    public ycc GetPrimary()
    {
        return this.Primary;
    }

    public CodeIndexTable GetFirst()
    {
        return this.First;
    }

    public CodeIndexTable GetSecond()
    {
        return this.Second;
    }

    public CodeIndexTable GetThird()
    {
        return this.Third;
    }

    public int Count()
    {
        return this.Items.Count;
    }

    /// <summary>
    /// An out-of-range index throws from the underlying list.
    /// </summary>
    public NodeCollection2 this[int index]
    {
        get
        {
            return this.Items[index];
        }
    }

    /// <summary>
    /// List.ToArray returns a new array, so changing that array leaves Items untouched.
    /// </summary>
    public NodeCollection2[] ToItemArray()
    {
        return this.Items.ToArray();
    }

    /// <summary>
    /// The display name is fetched from the string table on every call.
    /// </summary>
    internal override string GetDisplayName()
    {
        return StringTable5.Lookup(-844786404);
    }
}
