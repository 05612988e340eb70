/// <summary>
/// Writes an ItemValue addressed either by integer index or by string name.
/// </summary>
internal interface IItemWriter
{
    void Write(int index, ItemValue value);
    void Write(string name, ItemValue value);
}
