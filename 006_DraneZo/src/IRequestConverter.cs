/// <summary>
/// Converts a byte source into font information.
/// </summary>
internal interface IRequestConverter
{
    FontInfo Convert(ByteSource2 source);
}
