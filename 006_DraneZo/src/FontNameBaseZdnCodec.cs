partial class FontNameBase
{
    /// <summary>
    /// Shared zdn instance, created once when the type initializes.
    /// </summary>
    public static readonly FontNameBase ZdnCodec = new zdn();
}
