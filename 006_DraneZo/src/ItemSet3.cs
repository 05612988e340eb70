/// <summary>
/// Holds the NamedTarget array passed in and returns that same reference from GetItems.
/// </summary>
internal sealed class ItemSet3 : SyntaxNode
{
private NamedTarget[] items;
public ItemSet3(NamedTarget[] images)
{
items = images;
}

public NamedTarget[] GetItems()
{
return items;
}
}
