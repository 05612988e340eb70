/// <summary>
/// Creates a rich state object from a name.
/// </summary>
internal interface IStyleFactory
{
    IRichState Create(string name);
}
