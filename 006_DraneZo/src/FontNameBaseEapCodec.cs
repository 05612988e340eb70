partial class FontNameBase
{
    /// <summary>
    /// Shared DefaultTitle instance exposed as a FontNameBase, created once at type initialization.
    /// </summary>
    public static readonly FontNameBase EapCodec = new DefaultTitle();
}
