/// <summary>
/// Reads at a given index through an IStyleApplier3 and returns an int result.
/// </summary>
interface IIndexedReader
{
    int ReadAt(int index, IStyleApplier3 applier);
}
