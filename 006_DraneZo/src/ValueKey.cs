/// <summary>
/// Equality and hashing use only the key, so subclasses with equal keys match each other as
/// dictionary keys.
/// </summary>
internal abstract class ValueKey
{
    protected int key;

    public ValueKey(int key)
    {
        this.key = key;
    }

    public int GetKey()
    {
        return key;
    }

    public override bool Equals(object obj)
    {
        ValueKey other = obj as ValueKey;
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
