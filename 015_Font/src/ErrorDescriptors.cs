/// <summary>
/// Shared message formatters with codes 3001 to 3016 for errors met while registering variation
/// axes, checking them against the STAT table, resolving names for axis labels and instantiating
/// styles.
/// </summary>
internal static class ErrorDescriptors
{
	public static MessageFormatter ErrorDescriptor01 = new MessageFormatter(3001u, "axis already registered");

	public static MessageFormatter ErrorDescriptor02 = new MessageFormatter(3002u, "axis property has invalid value");

	public static MessageFormatter ErrorDescriptor03 = new MessageFormatter(3003u, "axis-based properties of unknown or unsupported axis registered");

	/// <summary>
	/// This is the only formatter here with a {0} placeholder, so it is the only one that needs an
	/// argument when its message is built.
	/// </summary>
	public static MessageFormatter ErrorDescriptor04 = new MessageFormatter(3004u, "axis property {0} depends on axes which were not registered beforehand");

	public static MessageFormatter ErrorDescriptor05 = new MessageFormatter(3005u, "axis without DefaultValue");

	public static MessageFormatter ErrorDescriptor06 = new MessageFormatter(3006u, "axis without AxisLabels");

	/// <summary>
	/// 3007 and 3008 are the two codes for a mismatch between a specific axis and STAT, one for the
	/// optical size axis and one for the italic axis.
	/// </summary>
	public static MessageFormatter ErrorDescriptor07 = new MessageFormatter(3007u, "opsz/STAT mismatch in OpticalSize axis");

	public static MessageFormatter ErrorDescriptor08 = new MessageFormatter(3008u, "ital/STAT mismatch in Italic axis");

	public static MessageFormatter ErrorDescriptor09 = new MessageFormatter(3009u, "nonSTAT name added");

	public static MessageFormatter ErrorDescriptor10 = new MessageFormatter(3010u, "STAT contains no axis values for an axis");

	public static MessageFormatter ErrorDescriptor11 = new MessageFormatter(3011u, "stat.subfamilyLabel not found");

	/// <summary>
	/// Used when the requested user axis values lie outside the axis bounds.
	/// </summary>
	public static MessageFormatter ErrorDescriptor12 = new MessageFormatter(3012u, "cannot instantiate style for out-of-bounds user axes values");

	/// <summary>
	/// Codes 3013 to 3016 separate failures for a plain label, a label range, a label stop and a
	/// range stop, so the code alone tells which kind of label could not be named.
	/// </summary>
	public static MessageFormatter ErrorDescriptor13 = new MessageFormatter(3013u, "cannot resolve name for axis label");

	public static MessageFormatter ErrorDescriptor14 = new MessageFormatter(3014u, "cannot resolve name for axis label range");

	public static MessageFormatter ErrorDescriptor15 = new MessageFormatter(3015u, "cannot resolve name for axis label stop");

	public static MessageFormatter ErrorDescriptor16 = new MessageFormatter(3016u, "cannot resolve name for axis label range stop");
}
