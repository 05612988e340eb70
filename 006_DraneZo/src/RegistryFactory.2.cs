/// <summary>
/// Delegate that builds an IItemRegistry&lt;T&gt; from a RegistryItem, where T must itself be a
/// RegistryItem.
/// </summary>
internal delegate IItemRegistry<T> RegistryFactory<T>(RegistryItem item) where T : RegistryItem;
