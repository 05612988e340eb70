/// <summary>
/// Exposes one shared instance, created once at type initialization, through Instance.
/// </summary>
internal sealed class ItemDefinitionSingleton : SingletonBase<ItemDefinition>
{
    private static readonly ItemDefinitionSingleton instance = new ItemDefinitionSingleton(); internal static ItemDefinitionSingleton Instance() { return instance; }
}
