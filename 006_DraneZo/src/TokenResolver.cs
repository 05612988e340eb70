/// <summary>
/// Maps a code and a Value2 to a replacement value. Codes 58 or 59 turn three specific property ids
/// into interned keys with fixed numbers and strings. Codes 131 to 133 with id 178 are passed to
/// ResolveTarget along with the context's locator. Any other input yields null.
/// </summary>
internal sealed class TokenResolver : IShapeTransformer
{
    public Value2 ResolveNode(int a, Value2 b, ResolverNode c, ParseContext d)
    {
        if (a == 59 || a == 58)
        {
            PropertyId e = (PropertyId)b.GetId();
            switch (e)
            {
                case PropertyId.FO_BOOKMARK_TITLE: 
                    return InternedKey.Create(104, StringDecoder2.GetString(1580671555));
                case PropertyId.FO_TABLE_BODY: 
                    return InternedKey.Create(44, StringDecoder2.GetString(1579517906));
                case PropertyId.PR_HYPHENATION_PUSH_CHARACTER_COUNT: 
                    return InternedKey.Create(100, StringDecoder2.GetString(1579517939));
            }
        }
        else if (a == 133 || a == 132 || a == 131)
        {
            if (b.GetId() == 178) { return c.ResolveTarget(null, 5632, d, StringDecoder2.GetString(1580672149), d.GetLocator()); }
        }
        return null;
    }
}
