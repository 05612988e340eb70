/*
 * Holds an integer index list and a short level. WriteTo writes a decoded name, then an 's' with
 * the level only when the level is non-zero, then the list.
 */
using System.Collections.Generic;

internal sealed class SerializedIndexList : ResourceBase2
{
    private System.Collections.Generic.List<int> indexes;

    private short level;

    internal List<int> GetIndexes()
    {
        List<int> result = indexes;
        return result;
    }

    internal void SetIndexes(System.Collections.Generic.List<int> value)
    {
        indexes = value;
    }

    internal short GetLevel()
    {
        short result = level;
        return result;
    }

    internal void SetLevel(short value)
    {
        level = value;
    }

    internal override void WriteTo(OutputWriter writer)
    {
        writer.WriteName(StringDecoder2.GetString(1580375662));
        bool hasLevel = level != 0;
        if (hasLevel)
        {
            writer.WriteChar('s').WriteNumber(level);
        }

        writer.WriteList(indexes);
    }

    /// <summary>
    /// Clones share the list, but Dispose only nulls this instance's reference; other clones keep
    /// the list, and WriteTo here would then pass null to WriteList.
    /// </summary>
    public override void Dispose()
    {
        indexes = null;
    }

    /// <summary>
    /// The clone shares the same index list instead of copying it, and it copies the level.
    /// </summary>
    internal override ResourceBase2 Clone()
    {
        SerializedIndexList copy = new SerializedIndexList();
        copy.indexes = indexes;
        copy.level = level;
        ResourceBase2 result = copy;
        return result;
    }
}
