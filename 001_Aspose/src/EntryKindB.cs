/*
 * A bullet format whose numbering scheme is always AlphaUcParenBoth.
 */
using System.Runtime.CompilerServices;

internal sealed class EntryKindB : BulletFormat
{
    public EntryKindB()
    {
    }

    [SpecialName]
    internal override AutoNumberScheme GetKindCode()
    {
        return AutoNumberScheme.AlphaUcParenBoth;
    }
}
