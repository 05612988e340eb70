/// <summary>
/// Static holder that exposes default style and theme identifiers under one name by pointing at
/// keys defined elsewhere.
/// </summary>
internal sealed class StyleDefaults
{
	public static readonly ObjectIdentifier BorderStyleDefault = BinaryKeyProvider.BorderStyleKey;

	public static readonly ObjectIdentifier FillStyleDefault = BinaryKeyProvider.FillStyleKey;

	public static readonly ObjectIdentifier FontStyleDefault = BinaryKeyProvider.FontStyleKey;

	public static readonly ObjectIdentifier NumberStyleDefault = BinaryKeyProvider.NumberStyleKey;

	public static readonly ObjectIdentifier AlignStyleDefault = BinaryKeyProvider.AlignStyleKey;

	public static readonly ObjectIdentifier ProtectStyleDefault = BinaryKeyProvider.ProtectStyleKey;

	/// <summary>
	/// Unlike the style entries, the theme default comes from the chart record key set.
	/// </summary>
	public static readonly ObjectIdentifier ThemeDefault = ChartRecordKeys.ChartKey085;

	public StyleDefaults()
	{
	}
}
