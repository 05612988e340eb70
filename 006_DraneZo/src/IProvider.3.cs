/// <summary>
/// Returns an option setting as its source.
/// </summary>
internal interface IProvider
{
    IOptionSetting GetSource();
}
