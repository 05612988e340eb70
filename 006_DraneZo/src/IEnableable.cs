/// <summary>
/// Reports whether the implementing object is enabled.
/// </summary>
internal interface IEnableable
{
    bool IsEnabled();
}
