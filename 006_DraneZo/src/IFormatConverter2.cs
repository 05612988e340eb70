/// <summary>
/// Runs one conversion described by an options object and returns its result.
/// </summary>
internal interface IFormatConverter2
{
    IConvertResult Convert(IConvertOptions2 options);
}
