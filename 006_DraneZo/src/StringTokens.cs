internal sealed partial class StringTokens : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
	public sealed partial class TokenKind : EnumBase
	{
		/// <summary>
		/// Two shared kinds, Start and End, each created from its own decoded label string.
		/// </summary>
		public static TokenKind Start = new TokenKind(StringDecoder2.GetString(1581248986));

		public static TokenKind End = new TokenKind(StringDecoder2.GetString(1581249000));
	}
}
