/*
 * Builds a directive of kind TokenKind4.Pattern from a SearchPattern's regex and text, and also
 * keeps the owning NamePair and the pattern itself so later code can read them through GetOwner
 * and GetLayout.
 */
using System.Runtime.CompilerServices;

internal sealed class ResourceEntry7 : Directive
{

    private NamePair owner;

    private SearchPattern layout;

    /// <summary>
    /// The pattern is dereferenced in the base-constructor call, before either field is set.
    /// </summary>
    public ResourceEntry7(NamePair owner, SearchPattern pattern, string text) : base(TokenKind4.Pattern, pattern.GetRegex(), text)
    {
        SetOwner(owner);
        SetLayout(pattern);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal NamePair GetOwner()
    {
        return owner;
    }

    private void SetOwner(NamePair value)
    {
        this.owner = value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal SearchPattern GetLayout()
    {
        return layout;
    }

    private void SetLayout(SearchPattern value)
    {
        this.layout = value;
    }
}
