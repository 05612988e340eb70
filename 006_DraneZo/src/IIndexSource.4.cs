/// <summary>
/// Extends evq with a method that returns an int array.
/// </summary>
interface IIndexSource : evq
{
    
    int[] GetIndices();
}
