/// <summary>
/// Lists CodeEntry items for a set of NodeKind values and resolves a ComponentBase subtype by name.
/// </summary>
internal interface IComponentLocator : ITaskExecutor
{
    System.Collections.Generic.List<CodeEntry> GetItems(System.Collections.Generic.List<NodeKind> kinds);

    TValue Resolve<TValue>(string name) where TValue : ComponentBase;
}
