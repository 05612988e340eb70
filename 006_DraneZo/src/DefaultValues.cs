/// <summary>
/// Shared constants: spacing 4, Unset as -1, and three spans built from Unset, 0 and 0.
/// </summary>
internal static class DefaultValues {
    public static readonly int DefaultSpacing = 4;
    public static readonly int Unset = -1;
    public static readonly Token2 PrimaryStyle = new SourceSpan(Unset);
    public static readonly Token2 SecondaryStyle = new SourceSpan(0);
    public static readonly Token2 TertiaryStyle = new SourceSpan(0);
}
