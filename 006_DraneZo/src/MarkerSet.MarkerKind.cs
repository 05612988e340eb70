/*
 * Defines four marker kinds as code-enum values, each named from a looked-up string. Start uses
 * the same resource id as Catalog.Preset.Simple and ItemType.Beryl.
 */
using System;

internal sealed partial class MarkerSet : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
	public sealed partial class MarkerKind : CodeEnumBase
	{
		public static MarkerKind Start = new MarkerKind(ResourceLookup.GetString(487779730));

		public static MarkerKind Stop = new MarkerKind(ResourceLookup.GetString(487768853));

		public static MarkerKind Pause = new MarkerKind(ResourceLookup.GetString(487768841));

		public static MarkerKind Resume = new MarkerKind(ResourceLookup.GetString(487768892));
	}
}
