/// <summary>
/// An IRangeSource that also returns its values as an int array.
/// </summary>
internal interface IIntArrayProvider : IRangeSource {
    int[] GetIntArray();
}
