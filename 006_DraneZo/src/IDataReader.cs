/// <summary>
/// Disposable reader extending rld that adds reading an array of integer indexes.
/// </summary>
internal interface IDataReader : rld, System.IDisposable
{
    int[] ReadIndexes();
}
