/// <summary>
/// Configuration node type named by a fixed string; ParentNode makes a fresh instance.
/// </summary>
internal sealed class SimpleTagType : ConfigNode
{
    internal override ConfigNode ParentNode()
    {return new SimpleTagType(); }

    internal static string GetTypeName()
    {return StringDecoder2.GetString(1580917067);}

    internal override string GetName()
    {return GetTypeName();}
}
