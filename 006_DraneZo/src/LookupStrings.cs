/// <summary>
/// Exposes two static, writable page box names used as lookup strings.
/// </summary>
internal struct LookupStrings
{
	public static string FirstLookupName = "MediaBox";

	public static string SecondLookupName = "CropBox";
}
