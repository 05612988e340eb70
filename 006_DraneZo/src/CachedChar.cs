/// <summary>
/// Wraps one char as an IBlendResult whose equality and hash depend only on that char, and obtains
/// instances through a shared ObjectPool. The nested factory builds one from the first character of
/// its string argument.
/// </summary>
internal sealed class CachedChar : IBlendResult
{
    private readonly char value;

    private CachedChar(char a)
    {
        value = a;
    }

    private static ObjectPool pool = new ObjectPool();

    public static CachedChar GetInstance(char a)
    {
        // Callers receive whatever the pool returns for the new candidate, cast back to
        // CachedChar.
        return (CachedChar)pool.aoag(new CachedChar(a));
    }

    public override object GetValueAsObject()
    {
        return value;
    }

    public override char GetChar()
    {
        return value;
    }

    public override string GetTextValue()
    {
        return value.ToString();
    }

    public override bool Equals(object a)
    {
        CachedChar other = a as CachedChar;
        if (other == null)
        {
            return false;
        }

        return value == other.value;
    }

    public override int GetHashCode()
    {
        return value;
    }

    internal sealed class CachedCharFactory : FactoryBase2
    {
        public override IBlendResult Create(ChainedScope a, string b, ElementBase4 c)
        {
            // An empty b throws IndexOutOfRangeException; characters after the first are ignored.
            char c2 = b[0];
            return CachedChar.GetInstance(c2);
        }
    }
}
