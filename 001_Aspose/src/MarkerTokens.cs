/// <summary>
/// Two shared object identifiers, each built once from a string-table entry when the class is
/// initialized.
/// </summary>
internal static class MarkerTokens
{
	public static readonly ObjectIdentifier PrimaryToken = new ObjectIdentifier(StringTable.GetString(-301969620));

	public static readonly ObjectIdentifier SecondaryToken = new ObjectIdentifier(StringTable.GetString(-301969650));
}
