/// <summary>
/// Base for values compared only by integer key: any two instances, even of different subclasses,
/// are equal when their keys match, and the hash is the key itself.
/// </summary>
internal abstract class KeyedValue
{
    protected int key;

    public KeyedValue(int value)
    {
        key = value;
    }

    public int GetKey()
    {
        return key;
    }

    public override bool Equals(object obj)
    {
        KeyedValue other = obj as KeyedValue;
        if (other == null)
        {
            return false;
        }
        return GetKey() == other.GetKey();
    }

    public override int GetHashCode()
    {
        return GetKey();
    }
}
