/// <summary>
/// Immutable pair of strings with value equality. Both parts are compared with object.Equals, so a
/// null part matches only another null.
/// </summary>
internal sealed class StringPair2
{
    private readonly string first;

    private readonly string second;

    public StringPair2(string firstValue, string secondValue)
    {
        first = firstValue;
        second = secondValue;
    }

    public string First()
    {
        return first;
    }

    public string Second()
    {
        return second;
    }

    public override int GetHashCode()
    {
        // A null part hashes as 1, so two nulls give 1 + 31*1 = 32. Equal pairs always hash alike,
        // as Equals requires.
        return HashOf(first) + 31 * HashOf(second);
    }

    public override bool Equals(object other)
    {
        if (other == this)
        {
            return true;
        }
        if (other is StringPair2 pair)
        {
            return object.Equals(first, pair.first) && object.Equals(second, pair.second);
        }
        return false;
    }

    private int HashOf(string value)
    {
        if (value != null)
        {
            return value.GetHashCode();
        }
        return 1;
    }

    public override string ToString()
    {
        // Joins both parts with a separator from the string table. A null part becomes empty text.
        return first + StringTable.xjd(-301351153) + second;
    }
}
