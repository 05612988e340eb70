/// <summary>
/// Delegate that creates an item for an owner from an arbitrary state object.
/// </summary>
internal delegate spf ItemFactory(pfy owner, object state);
