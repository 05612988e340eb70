/// <summary>
/// Value-type selector part pairing a kind byte (0 neutral, 1 primary, 2 secondary) with a number
/// byte. The kind is set only by the three factory methods. Equality and hashing use both bytes,
/// and GetPrefix renders the kind keyword, a separator and the number.
/// </summary>
internal struct MemberScope : ICaseSensitiveSelector, ISelectorPart, System.IEquatable<ISelectorPart>, System.IEquatable<MemberScope>
{
    private readonly byte kind;
    private readonly byte number;

    private MemberScope(byte kind, byte number)
    {
        this.kind = kind;
        this.number = number;
    }

    /// <summary>
    /// Same value as CreateNeutral(0) and as default(MemberScope), since both fields are zero.
    /// </summary>
    public static readonly MemberScope Empty = new MemberScope(0, 0);

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsCaseSensitive()
    {
        return kind == 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsSecondary()
    {
        return kind == 2;
    }

    private string GetKindKeyword()
    {
        // Kinds 1 and 2 get their own keywords; every other kind, including 0, falls through to
        // the neutral keyword.
        if (kind == 1)
        {
            return StringResolver.Resolve(-1069046358);
        }
        if (kind == 2)
        {
            return StringResolver.Resolve(-1069046342);
        }
        return StringResolver.Resolve(-1069046454);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetSuffix()
    {
        return number.ToString();
    }

    public string GetPrefix()
    {
        // Concatenates keyword, separator and decimal number; for example CreatePrimary(7) yields
        // the kind-1 keyword, the separator, then "7".
        return GetKindKeyword() + StringResolver.Resolve(-1069069650) + GetSuffix();
    }

    public bool Equals(ISelectorPart other)
    {
        return other is MemberScope && Equals((MemberScope)other);
    }

    public bool Equals(MemberScope other)
    {
        return kind == other.kind && number == other.number;
    }

    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }
        return other is MemberScope && Equals((MemberScope)other);
    }

    public override int GetHashCode()
    {
        // Multiplication binds tighter than XOR, so number 2 with kind 1 gives (2*397)^1 = 794^1 =
        // 795.
        return number.GetHashCode() * 397 ^ kind.GetHashCode();
    }

    public static MemberScope CreateNeutral(byte number)
    {
        return new MemberScope(0, number);
    }

    public static MemberScope CreatePrimary(byte number)
    {
        return new MemberScope(1, number);
    }

    public static MemberScope CreateSecondary(byte number)
    {
        return new MemberScope(2, number);
    }
}
