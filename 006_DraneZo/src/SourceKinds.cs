/*
 * Creates three SourceKind values from resource strings; Third uses the same resource key as
 * ModeOption.Default.
 */
using System;

internal sealed partial class SourceKinds : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
	public sealed partial class SourceKind : CodeEnumBase
	{
		public static SourceKind First;

		public static SourceKind Second;

		public static SourceKind Third;

		static SourceKind()
		{
			First = new SourceKind(ResourceLookup.GetString(487768784));
			Second = new SourceKind(ResourceLookup.GetString(487768781));
			Third = new SourceKind(ResourceLookup.GetString(487779730));
		}
	}
}
