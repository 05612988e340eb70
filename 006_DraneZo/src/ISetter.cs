/// <summary>
/// Assigns an hwo value either by integer index or by string name.
/// </summary>
internal interface ISetter
{
    void Set(int index, hwo value);
    void Set(string name, hwo value);
}
