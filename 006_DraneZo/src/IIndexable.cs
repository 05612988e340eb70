/// <summary>
/// Indexed collection with int values readable and writable by int or long index.
/// </summary>
internal interface IIndexable : IIndexedCollection2
{
int this[int index] { get; set; }
int this[long index] { get; set; }
}
