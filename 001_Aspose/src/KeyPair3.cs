/// <summary>
/// Holds two NamedReference values. The constructor requires both to be non-null and their bhky()
/// results to compare equal, and throws otherwise.
/// </summary>
internal sealed class KeyPair3 : CipherParameters
{
    private readonly NamedReference firstKey;

    private readonly NamedReference secondKey;

    public KeyPair3(NamedReference first, NamedReference second)
    {
        if (first == null)
        {
            throw new System.ArgumentNullException(StringTable.xjd(-301844199));
        }
        if (second == null)
        {
            throw new System.ArgumentNullException(StringTable.xjd(-301844202));
        }
        // Two references whose bhky() values differ raise ArgumentException before either field is
        // set.
        if (!first.bhky().Equals((object)second.bhky()))
        {
            throw new System.ArgumentException(StringTable.xjd(-301843944));
        }
        firstKey = first;
        secondKey = second;
    }

    public NamedReference FirstKey()
    {
        return firstKey;
    }

    public NamedReference SecondKey()
    {
        return secondKey;
    }
}
