partial class FontNameBase
{
    /// <summary>
    /// Shared FontNameProvider instance exposed as a FontNameBase, created once.
    /// </summary>
    public static readonly FontNameBase ZibCodec = new FontNameProvider();
}
