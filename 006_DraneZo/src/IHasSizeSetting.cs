/// <summary>
/// Reports through one boolean method whether a size is present.
/// </summary>
interface IHasSizeSetting
{
    bool HasSize();
}
