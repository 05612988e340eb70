/// <summary>
/// Sets a short value.
/// </summary>
interface IShortValue
{
    void Set(short value);
}
