/// <summary>
/// Supplies a DependencyNode through a single parameterless Provide method.
/// </summary>
interface IDependencyProvider
{
    DependencyNode Provide();
}
