internal partial class FontNameBase : BaseConverter
{
    /// <summary>
    /// Shared kgt instance; readonly keeps the field from being reassigned later.
    /// </summary>
    public static readonly FontNameBase KgtCodec = new kgt();
}
