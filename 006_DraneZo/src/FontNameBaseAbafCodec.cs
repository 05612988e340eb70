partial class FontNameBase
{
    /// <summary>
    /// Single shared abaf instance, created once during FontNameBase type initialization.
    /// </summary>
    public static readonly FontNameBase AbafCodec = new abaf();
}
