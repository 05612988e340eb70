/*
 * Pairs an owner token with a name, both fixed at construction because their setters are private.
 * An optional attachment is kept in the base property bag under slot 1 rather than in a field, and
 * ToString shows only the name.
 */
using System.Runtime.CompilerServices;

internal class NamedValue6 : PropertyBagBase
{
    private TokenKind4 owner;
    private string name;

    public NamedValue6(TokenKind4 owner, string name, NamePair attachment = null)
    {
        this.SetOwner(owner);
        this.SetName(name);
        this.SetAttachment(attachment);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal TokenKind4 GetOwner()
    {
        return owner;
    }

    private void SetOwner(TokenKind4 value)
    {
        this.owner = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        this.name = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal NamePair GetAttachment()
    {
        // Casts the stored object back to NamePair; slot 1 holds null when no attachment was
        // passed in.
        return (NamePair)this.GetAttribute(1);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void SetAttachment(NamePair value)
    {
        this.SetAttribute(1, value);
    }

    public override string ToString()
    {
        return this.GetName();
    }
}
