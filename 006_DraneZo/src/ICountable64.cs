/// <summary>
/// Reports an int count alongside a total held as a 64-bit long.
/// </summary>
internal interface ICountable64
{
    int GetCount();
    long GetTotal();
}
