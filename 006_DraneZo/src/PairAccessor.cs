/*
 * Shows entries 0 and 1 of a node list as a typed pair, converting both ways through ToMetadata.
 * The list needs at least two entries.
 */
using System;

class PairAccessor<T> where T : IComparable
{
    private IMutableNodeList values;
    private KeyedTreeNode<T> converter;
    public PairAccessor(KeyedTreeNode<T> converter, IMutableNodeList values)
    {
        this.values=values;
        this.converter=converter;
    }

    public T GetSecond()
    {
        return converter.ToMetadata(values[1]);
    }

    public void SetSecond(T value)
    {
        values[1]=converter.ToMetadata(value);
    }

    public T GetFirst()
    {
        return converter.ToMetadata(values[0]);
    }


    public void SetFirst(T value)
    {
        values[0]=converter.ToMetadata(value);
    }
}
