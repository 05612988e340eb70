/// <summary>
/// Pair accessor that also returns its values as an int array.
/// </summary>
internal interface IValuesAccessor : IPairAccessor {
    int[] GetValues();
}
