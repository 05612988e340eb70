/// <summary>
/// Abstract source whose subclasses supply an ItemCollection of IEncodedValue items.
/// </summary>
internal abstract class ItemSource2
{
	internal abstract ItemCollection<IEncodedValue> GetCollection();
}
