/*
 * Defines a closed set of three token kinds, Primary, Secondary and Tertiary. The static
 * constructor creates each one once, with its name fetched from StringTable5, and then records all
 * three in a list.
 */
using System.Collections.Generic;

internal sealed class TokenKind4
{
    static TokenKind4()
    {
        TokenKind4.Primary = new TokenKind4(StringTable5.Lookup(-843789673));
        TokenKind4.Secondary = new TokenKind4(StringTable5.Lookup(-843789660));
        TokenKind4.Tertiary = new TokenKind4(StringTable5.Lookup(-843779306));
        TokenKind4.all = new List<TokenKind4>();
        TokenKind4.all.Add(TokenKind4.Primary);
        TokenKind4.all.Add(TokenKind4.Secondary);
        TokenKind4.all.Add(TokenKind4.Tertiary);
    }

    /// <summary>
    /// This constructor is private, so only the static constructor can create instances.
    /// </summary>
    private TokenKind4(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// Returns the shared list itself rather than a copy. Its order is the creation order: Primary,
    /// Secondary, Tertiary.
    /// </summary>
    public static IEnumerable<TokenKind4> GetAll()
    {
        return TokenKind4.all;
    }

    public string GetName()
    {
        return this.name;
    }

    public static TokenKind4 Primary;

    public static TokenKind4 Secondary;

    public static TokenKind4 Tertiary;

    private readonly string name;

    private static List<TokenKind4> all;
}
