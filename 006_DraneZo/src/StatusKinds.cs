/*
 * Creates seven StatusKind values from resource strings when the type is first used, in order from
 * Primary to Septenary.
 */
using System;

internal sealed partial class StatusKinds : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
	public sealed partial class StatusKind : CodeEnumBase
	{
		public static StatusKind Primary;

		public static StatusKind Secondary;

		public static StatusKind Tertiary;

		public static StatusKind Quaternary;

		public static StatusKind Quinary;

		public static StatusKind Senary;

		public static StatusKind Septenary;

		/// <summary>
		/// The fields are public and not readonly. Septenary's resource key is the same one used
		/// for the ConfigurationDialog name and one of its options.
		/// </summary>
		static StatusKind()
		{
			Primary = new StatusKind(ResourceLookup.GetString(487783846));
			Secondary = new StatusKind(ResourceLookup.GetString(487768974));
			Tertiary = new StatusKind(ResourceLookup.GetString(487769022));
			Quaternary = new StatusKind(ResourceLookup.GetString(487769000));
			Quinary = new StatusKind(ResourceLookup.GetString(487768921));
			Senary = new StatusKind(ResourceLookup.GetString(487768194));
			Septenary = new StatusKind(ResourceLookup.GetString(487768904));
		}
	}
}
