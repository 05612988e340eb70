/// <summary>
/// Pair provider that also returns page numbers as an int array.
/// </summary>
internal interface IIntArrayProvider : IPairProvider {
    int[] GetPageNumbers();
}
