/// <summary>
/// Creates a Builder for type T under a given name.
/// </summary>
interface IBuilderFactory<T>
{
    Builder<T> Create(string name);
}
