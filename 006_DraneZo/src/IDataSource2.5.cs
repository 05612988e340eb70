/// <summary>
/// Provides data and its length.
/// </summary>
internal interface IDataSource2
{
    int GetLength();

    byte[] GetData();

    /// <summary>
    /// Use GetLongLength when the length may exceed int.MaxValue.
    /// </summary>
    long GetLongLength();
}
