/// <summary>
/// Defines five FormatOption values, each built and registered by the private constructor. The
/// hidden flag defaults to true, and only then does the constructor attach one extra named option
/// before registering. Basic and Custom pass hidden: false and therefore get no extra option, while
/// Standard, Advanced and Expert use the default and carry it.
/// </summary>
internal sealed class FormatOptions : IStatusCarrier, IKindProvider, IDescribed, IIdentified
{
	public sealed class FormatOption : CodeEnumBase
	{
		public static readonly FormatOption Basic;

		public static readonly FormatOption Standard;

		public static readonly FormatOption Advanced;

		public static readonly FormatOption Expert;

		public static readonly FormatOption Custom;

		static FormatOption()
		{
			Basic = new FormatOption(ResourceLookup.GetString(487780273), hidden: false);
			Standard = new FormatOption(ResourceLookup.GetString(487780263));
			Advanced = new FormatOption(ResourceLookup.GetString(487780187));
			Expert = new FormatOption(ResourceLookup.GetString(487780175));
			Custom = new FormatOption(ResourceLookup.GetString(487780194), hidden: false);
		}

		private FormatOption(string valueOption, bool hidden = true)
			: base(valueOption)
		{
			if (hidden)
			{
				AddOptions(new NamedOption(ResourceLookup.GetString(487780341), new OptionValue(ResourceLookup.GetString(487783361))));
			}
			Register();
		}
	}
}
