/// <summary>
/// Factory contract that builds a gcw from an iyf source in one call.
/// </summary>
internal interface IConverterFactory
{
    gcw Create(iyf source);
}
