/// <summary>
/// Config node whose node name is a fixed default and whose two names come from casting the values
/// of items found under fixed keys; ParentNode returns a new instance of the same type on every
/// call.
/// </summary>
internal sealed class ResourceNameProvider : ConfigNode
{
    #region Members
    
    internal override ConfigNode ParentNode()
    {
		return new ResourceNameProvider();
    }
    
    internal string GetPrimaryName()
    {
		return (string)FindItem(StringDecoder2
			.GetString(1580472377))
			.GetValue();
    }
    
    internal string GetSecondaryName()
    {
		return (string)FindItem(StringDecoder2
			.GetString(1580630917))
			.GetValue();
    }
    
    internal static string GetDefaultName()
    {
		return StringDecoder2.GetString(1579563284);
    }
    
    internal override string GetNodeName()
    {
		return GetDefaultName();
    }
    #endregion
}
