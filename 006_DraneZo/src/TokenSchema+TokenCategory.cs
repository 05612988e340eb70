/*
 * Declares static, sealed token kinds and variants for a token schema, plus the two keyword names
 * the schema reports. Each kind is constructed with a name, optionally chained through WithRule,
 * then sealed, and the result is cast back to TokenKind.
 */
using System.Runtime.CompilerServices;

internal sealed partial class TokenSchema : ChainBase, IColorScheme, ConfigItemBase, IDescribable
{
	[SpecialName]
	internal override string[] GetKeywordNames()
	{
		// Returns the shared static array itself, not a copy.
		return TokenSchema.keywordNames;
	}

	private static readonly string[] keywordNames = new string[]
	{
		StringTable5.Lookup(-844218035),
		StringTable5.Lookup(-844218011)
	};

	public sealed partial class TokenKind : XmlElementRule, TokenSchema.ITokenElement, FilterBlock, IDescribable
	{
		private TokenSchema.TokenKind WithRule(NodeGroup rule)
		{
			// Wraps the single rule in a one-element array for AddRules and returns this, so the
			// call can be chained before Seal.
			FilterRule[] array = new FilterRule[]
			{
				rule
			};
			this.AddRules(array);
			return this;
		}

		public static readonly TokenSchema.TokenKind StandardKind = (TokenSchema.TokenKind)new TokenSchema.TokenKind(StringTable5.Lookup(-844219080)).WithRule(new NodeGroup(StringTable5.Lookup(-844218158), new XmlElementItem(StringTable5.Lookup(-844218121)))).Seal();

		/// <summary>
		/// LeadingKind and TrailingKind get a name but no rules.
		/// </summary>
		public static readonly TokenSchema.TokenKind LeadingKind = (TokenSchema.TokenKind)new TokenSchema.TokenKind(StringTable5.Lookup(-844219110)).Seal();

		public static readonly TokenSchema.TokenKind TrailingKind = (TokenSchema.TokenKind)new TokenSchema.TokenKind(StringTable5.Lookup(-844219093)).Seal();
	}

	public sealed class TokenCategory : ChainBase, TokenSchema.ITokenElement, FilterBlock, IDescribable
	{
		public sealed partial class TokenVariant : XmlElementRule
		{
			public static readonly TokenSchema.TokenCategory.TokenVariant Primary = new TokenSchema.TokenCategory.TokenVariant(StringTable5.Lookup(-844218231));

			public static readonly TokenSchema.TokenCategory.TokenVariant Secondary = new TokenSchema.TokenCategory.TokenVariant(StringTable5.Lookup(-844218216));
		}
	}
}
