/// <summary>
/// Supplies an IStreamFilter and a StreamCodec through separate getters.
/// </summary>
internal interface IHelperProvider
{
    IStreamFilter GetFilter();
    StreamCodec GetContext();
}
