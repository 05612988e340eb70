partial class FontNameBase
{
    /// <summary>
    /// Single shared eju instance, built when FontNameBase is first initialized.
    /// </summary>
    public static readonly FontNameBase EjuCodec = new eju();
}
