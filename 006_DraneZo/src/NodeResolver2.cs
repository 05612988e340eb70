/// <summary>
/// Resolves an array value to one result. An array holding exactly one string element equal to a
/// fixed decoded string is answered by pageDictionary.alaw(cur). Otherwise the elements go to
/// destinationAdjuster.ResolveAlias in order, and the first non-null result is returned, or null if
/// there is none.
/// </summary>
internal class NodeResolver2 : IShapeTransformer
{
    protected Value2 ChildAt(Value2 array, int index)
    {
        var x = array;

        // An index at or past Count returns null instead of throwing.
        if (x.__nac9ee4acfff3ae79a04f30fd().Count > index)
            return x.__nac9ee4acfff3ae79a04f30fd()[index];

        return null;
    }

    public virtual Value2 ResolveNode(int cur, Value2 array, ResolverNode destinationAdjuster, ParseContext pageDictionary)
    {
        if (array.__nac9ee4acfff3ae79a04f30fd().Count == 1)
            if (ChildAt(array, 0).__n0e0ca680fc98242befd8ef07() is string strArg)
                if (strArg.Equals(StringDecoder2.GetString(1580722336)))
                    return pageDictionary.alaw(cur);

        return ResolveFirstMatch(cur, array, destinationAdjuster, pageDictionary);
    }

    protected virtual Value2 ResolveFirstMatch(int cur, Value2 array, ResolverNode destinationAdjuster, ParseContext pageDictionary)
    {
        Value2 dest = null;

        foreach (Value2 iter_array in array.__nac9ee4acfff3ae79a04f30fd())
        {
            dest = destinationAdjuster.ResolveAlias(pageDictionary, iter_array, null);
            if (dest != null)
                break;
        }
        return dest;
    }
}
