/// <summary>
/// Single parameterless Refresh operation for implementers that can update themselves.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
