partial class FontNameBase
{
    /// <summary>
    /// One eoc instance shared by all callers, created at type initialization.
    /// </summary>
    public static readonly FontNameBase EocCodec = new eoc();
}
