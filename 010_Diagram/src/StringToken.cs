/*
 * Content token built through three factories that differ in the Document2 kind they pass:
 * KeeperType with an index and source set afterwards, StringType, or BinaryType. The two-argument
 * constructor is private, so other code uses the factories or the empty constructor.
 */
using System;

internal sealed class StringToken
    : ContentEventArgs
{
    internal StringToken()
    {
    }

    private StringToken(String name, Document2 kind)
    : base(name,kind)
    {
    }

    internal static StringToken CreateWithArguments(String name, ContentSource source, int index)
    {
        StringToken token=new StringToken(name,Document2.KeeperType);
        token.SetIndex(index);
        token.SetSource(source);
        return token;
    }

    internal static StringToken CreateSimple(String name)
    {
        StringToken token=new StringToken(name,Document2.StringType);
        return token;
    }

    internal static StringToken CreateQualified(String name)
    {
        StringToken token=new StringToken(name,Document2.BinaryType);
        return token;
    }
}
