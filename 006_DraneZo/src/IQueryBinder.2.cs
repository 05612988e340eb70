/// <summary>
/// Extends fkp by binding a Descriptor and a name to a value of T.
/// </summary>
internal interface IQueryBinder<T> : fkp
{
    T Bind(Descriptor descriptor, string name);
}
