/// <summary>
/// Creates a ugp item from a uxn source and an integer index.
/// </summary>
internal interface IFactory3
{
    ugp CreateItem(uxn source, int index);
}
