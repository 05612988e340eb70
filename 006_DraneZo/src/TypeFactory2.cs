/*
 * Base type with static factories: CreateByIndex builds an IntegerEntry from an index and data,
 * and CreateByName builds a ParameterKey from a name and index.
 */
#nullable disable

internal class TypeFactory2 : Signature2
{
    /// <summary>
    /// One shared instance for every user of Empty.
    /// </summary>
    public static readonly TypeFactory2 Empty = new LabelProvider5();

    protected static readonly string[] Names = new string[]
    {
        StringDecoder2.GetString(1579334582),
        StringDecoder2.GetString(1579334215),
        StringDecoder2.GetString(1579334249)
    };

    public static TypeFactory2 CreateByIndex(int index, ByteBuffer data)
    {
        return 
            new IntegerEntry(index, data);
    }

    public static TypeFactory2 CreateByName(string name, int index)
    {
        return new ParameterKey(name, index);
    }
}
