/// <summary>
/// Wraps each source item, which must be an EntryGroup, in a PlacementAdjuster paired with the
/// source; any other item, null included, throws a BindingException naming the source and leaves
/// the later slots of the children array empty.
/// </summary>
internal sealed class ChildBuilder3 : FlagSettingRule
{
    #region Members
    
    protected override void EnsureChildren()
    {
		children = new ITokenReader[source.GetItems().Count];
		
		EntryGroup group = default(EntryGroup);
		
		for (var index = 0; index 
			< source.GetItems().Count; index++)
		{
			group = source
				.GetItems()[index] as EntryGroup;
			
			if (group == null)
			{
				throw new BindingException(
					string
						.Format(StringDecoder2.GetString(1580479960), 
						source.GetName()));
			}
			
			children[index] = new PlacementAdjuster(group, source);
		}
    }
    #endregion
}
