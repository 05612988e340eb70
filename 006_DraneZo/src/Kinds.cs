/*
 * Creates five KindOption values from resource strings when the type is first used, in order from
 * Alpha to Epsilon.
 */
using System;

internal sealed partial class Kinds : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
	public sealed partial class KindOption : NamedOption, IKindOption, CommandOption, IIdentified
	{
		/// <summary>
		/// The five fields are public and not readonly, so other code can replace them after the
		/// static constructor runs.
		/// </summary>
		public static KindOption Alpha;

		public static KindOption Beta;

		public static KindOption Gamma;

		public static KindOption Delta;

		public static KindOption Epsilon;

		static KindOption()
		{
			Alpha = new KindOption(ResourceLookup.GetString(488279200));
			Beta = new KindOption(ResourceLookup.GetString(487769177));
			Gamma = new KindOption(ResourceLookup.GetString(487777296));
			Delta = new KindOption(ResourceLookup.GetString(488277790));
			Epsilon = new KindOption(ResourceLookup.GetString(487769157));
		}
	}
}
