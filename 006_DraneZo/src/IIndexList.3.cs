/// <summary>
/// IPropertySource that also returns its indices as an int array.
/// </summary>
interface IIndexList : IPropertySource
{
    int[] GetIndices();
}
