/// <summary>
/// Returns a compression stream and a binary processor through format and options getters.
/// </summary>
internal interface IPageFormatSource
{
    ICompressionStream GetFormat();
    IBinaryProcessor GetOptions();
}
