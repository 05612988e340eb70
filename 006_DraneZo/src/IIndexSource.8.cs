/// <summary>
/// Extends lqf with one method that returns an int array.
/// </summary>
internal interface IIndexSource : lqf
{
    int[] GetIndices();
}
