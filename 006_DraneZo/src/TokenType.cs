/*
 * Defines a closed set of eighteen TokenType instances with codes 0 through 17, each carrying
 * decoded text. The static constructor registers them into s_items in code order, so a list index
 * equals that instance's code. GetTextByIndex and GetAll depend on this. ToTokenKind splits the
 * set into two kinds by code.
 */
using System.Collections.Generic;

internal sealed class TokenType
{
    internal static readonly TokenType Option0 = new TokenType(0, StringDecoder2.GetString(1579588956));

    internal static readonly TokenType Option1 = new TokenType(1, StringDecoder2.GetString(1579588973));

    internal static readonly TokenType Option2 = new TokenType(2, StringDecoder2.GetString(1579588990));

    internal static readonly TokenType Option3 = new TokenType(3, StringDecoder2.GetString(1579588876));

    internal static readonly TokenType Option4 = new TokenType(4, StringDecoder2.GetString(1579588885));

    internal static readonly TokenType Option5 = new TokenType(5, StringDecoder2.GetString(1579588898));

    internal static readonly TokenType Option6 = new TokenType(6, StringDecoder2.GetString(1579589062));

    internal static readonly TokenType Option7 = new TokenType(7, StringDecoder2.GetString(1579589098));

    internal static readonly TokenType Option8 = new TokenType(8, StringDecoder2.GetString(1579589115));

    internal static readonly TokenType Option9 = new TokenType(9, StringDecoder2.GetString(1579589003));

    internal static readonly TokenType Option10 = new TokenType(10, StringDecoder2.GetString(1579589017));

    internal static readonly TokenType Option11 = new TokenType(11, StringDecoder2.GetString(1579589034));

    internal static readonly TokenType Option12 = new TokenType(12, StringDecoder2.GetString(1579589048));

    internal static readonly TokenType Option13 = new TokenType(13, StringDecoder2.GetString(1579588680));

    internal static readonly TokenType Option14 = new TokenType(14, StringDecoder2.GetString(1579588699));

    internal static readonly TokenType Option15 = new TokenType(15, StringDecoder2.GetString(1579588709));

    internal static readonly TokenType Option16 = new TokenType(16, StringDecoder2.GetString(1579588724));

    internal static readonly TokenType Option17 = new TokenType(17, StringDecoder2.GetString(1579588612));

    /// <summary>
    /// Filled once by the static constructor. Static field initializers run in textual order before
    /// the static constructor body, so every Option field exists before registration.
    /// </summary>
    private static readonly List<TokenType> s_items = new List<TokenType>();

    private readonly int _code;

    private readonly string _text;

    private TokenType(int value, string name)
    {
        _code = value;
        _text = name;
    }

    internal int GetNumericCode()
    {
        int result = _code;
        return result;
    }

    internal string GetText()
    {
        string result = _text;
        return result;
    }

    /// <summary>
    /// Codes 0 to 14 map to Regular and codes 15 to 17 map to Extended. For example, Option14 gives
    /// Regular and Option15 gives Extended.
    /// </summary>
    internal TokenKind3 ToTokenKind()
    {
        TokenKind3 result = ((_code < 15) ? TokenKind3.Regular : TokenKind3.Extended);
        return result;
    }

    /// <summary>
    /// Relies on index equalling code, so GetTextByIndex(3) returns Option3's text. An index
    /// outside 0 to 17 makes the List indexer throw ArgumentOutOfRangeException.
    /// </summary>
    internal static string GetTextByIndex(int value)
    {
        string result = s_items[value]._text;
        return result;
    }

    static TokenType()
    {
        // The count check keeps RegisterAll from appending the whole set a second time.
        bool flag = TokenType.s_items.Count == 0;
        if (flag)
        {
            TokenType.RegisterAll();
        }
    }

    private static void RegisterAll()
    {
        TokenType.Register(TokenType.Option0);
        TokenType.Register(TokenType.Option1);
        TokenType.Register(TokenType.Option2);
        TokenType.Register(TokenType.Option3);
        TokenType.Register(TokenType.Option4);
        TokenType.Register(TokenType.Option5);
        TokenType.Register(TokenType.Option6);
        TokenType.Register(TokenType.Option7);
        TokenType.Register(TokenType.Option8);
        TokenType.Register(TokenType.Option9);
        TokenType.Register(TokenType.Option10);
        TokenType.Register(TokenType.Option11);
        TokenType.Register(TokenType.Option12);
        TokenType.Register(TokenType.Option13);
        TokenType.Register(TokenType.Option14);
        TokenType.Register(TokenType.Option15);
        TokenType.Register(TokenType.Option16);
        TokenType.Register(TokenType.Option17);
    }

    /// <summary>
    /// Appends without checking for duplicates. Only the empty-list guards prevent double
    /// registration.
    /// </summary>
    private static void Register(TokenType type)
    {
        TokenType.s_items.Add(type);
    }

    /// <summary>
    /// Returns an enumerator over the shared list in code order. Because the static constructor has
    /// already filled the list, the guard here only acts if the list is empty.
    /// </summary>
    internal static IEnumerator<TokenType> GetAll()
    {
        bool flag = TokenType.s_items.Count == 0;
        if (flag)
        {
            TokenType.RegisterAll();
        }
        IEnumerator<TokenType> result = TokenType.s_items.GetEnumerator();
        return result;
    }
}
