/// <summary>
/// Returns its argument unchanged, so null in gives null out.
/// </summary>
internal sealed class StringNormalizer
{
		public static string NormalizeBoolString(string value)
		{
				return value;
		}
}
