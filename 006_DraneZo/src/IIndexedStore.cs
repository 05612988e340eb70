/// <summary>
/// Stores wjy values by integer index; Set takes an overwrite flag.
/// </summary>
internal interface IIndexedStore
{
    void Set(int index, wjy value, bool overwrite);
    wjy Get(int index);
}
