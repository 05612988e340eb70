/// <summary>
/// Resolves a module specifier to its module record.
/// </summary>
internal interface IResolver5
{
    ModuleRecord Resolve(ModuleSpecifier specifier);
}
