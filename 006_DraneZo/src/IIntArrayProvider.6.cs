/// <summary>
/// An array source whose values come back as an int array.
/// </summary>
internal interface IIntArrayProvider : IArraySource
{
    int[] GetValues();
}
