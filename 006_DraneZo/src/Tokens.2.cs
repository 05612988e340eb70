/// <summary>
/// TokenSet holds three Token values built from resource strings when the class is first used.
/// </summary>
internal sealed class Tokens
{
	internal static class TokenSet
	{
		public static readonly Token Primary = new Token(ResourceLookup.GetString(487188998));

		public static readonly Token Secondary = new Token(ResourceLookup.GetString(487189026));

		public static readonly Token Tertiary = new Token(ResourceLookup.GetString(487189470));
	}
}
