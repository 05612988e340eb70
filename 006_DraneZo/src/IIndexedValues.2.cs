/// <summary>
/// A value source that also exposes its values as an int array.
/// </summary>
internal interface IIndexedValues : IValueSource
{
    int[] GetValues();
}
