/// <summary>
/// Provides one shared instance, created at type initialization and returned by Instance.
/// </summary>
internal sealed class CategoryDefinitionSingleton : SingletonBase<CategoryDefinition>
{
    private static readonly CategoryDefinitionSingleton instance = new CategoryDefinitionSingleton(); internal static CategoryDefinitionSingleton Instance() { return instance; }
}
