/// <summary>
/// Defines three ModeOption values, each registered by the private constructor. There hidden
/// defaults to false, so only Extended, which passes hidden: true, gets the extra named option
/// before registering. Default and Alternate carry no extra option.
/// </summary>
internal sealed class ModeKinds : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2
{
	public sealed class ModeOption : CodeEnumBase
	{
		public static ModeOption Default;

		public static ModeOption Alternate;

		public static ModeOption Extended;

		static ModeOption()
		{
			Default = new ModeOption(ResourceLookup.GetString(487779730));
			Alternate = new ModeOption(ResourceLookup.GetString(487779715));
			Extended = new ModeOption(ResourceLookup.GetString(487779760), hidden: true);
		}

		private ModeOption(string valueOption, bool hidden = false)
			: base(valueOption)
		{
			if (hidden)
			{
				AddOptions(new NamedOption(ResourceLookup.GetString(487779794), new OptionValue(ResourceLookup.GetString(487779790))));
			}
			Register();
		}
	}
}
