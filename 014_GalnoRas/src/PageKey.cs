/// <summary>
/// Identifies a page by its number and carries a byte code alongside it. Equals, ==, != and
/// GetHashCode compare and hash only the number, and ToString prints only the number. The code is
/// fixed at construction, while the number can still change through SetNumber.
/// </summary>
internal struct PageKey
{
    private int number;

    private readonly byte code;

    public PageKey(int number, byte code) : this()
    {
        SetNumber(number);
        this.code = code;
    }

    [MetadataAttribute]
    public int GetNumber()
    {
        return number;
    }

    public void SetNumber(int value)
    {
        number = value;
    }

    [MetadataAttribute]
    public byte GetCode()
    {
        return code;
    }

    public override bool Equals(object obj)
    {
        if (obj is PageKey other)
        {
            return IsSameAs(other);
        }

        return false;
    }

    public bool IsSameAs(PageKey other)
    {
        // The code is ignored here, so keys (3, 1) and (3, 7) compare equal.
        return other.GetNumber() == GetNumber();
    }

    public static bool operator ==(PageKey left, PageKey right)
    {
        return left.IsSameAs(right);
    }

    public static bool operator !=(PageKey left, PageKey right)
    {
        return !(left == right);
    }

    public override int GetHashCode()
    {
        return GetNumber().GetHashCode();
    }

    public override string ToString()
    {
        return GetNumber().ToString();
    }
}
