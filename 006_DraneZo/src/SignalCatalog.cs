/*
 * Defines five fixed signals named by resource strings; the private constructor adds one detail
 * when its flag is true and then calls Complete either way. Names and the detail key match
 * ErrorCatalog2.FaultKind, but the detail value uses a different key.
 */
using System;

/// <summary>
/// Catalog of predefined signals.
/// </summary>
internal sealed class SignalCatalog : CatalogBase, ILookup, IDescribable, IIdentified, IExportable
{
	/// <summary>
	/// A predefined signal.
	/// </summary>
	public sealed class Signal : ErrorDefinition
	{
		/// <summary>
		/// False here and for QuinarySignal, so these carry the name only; unlike FaultKind, these
		/// fields are not readonly.
		/// </summary>
		public static SignalCatalog.Signal PrimarySignal = new SignalCatalog.Signal(StringResources.GetString(-1076396148), false);

		public static SignalCatalog.Signal SecondarySignal = new SignalCatalog.Signal(StringResources.GetString(-1076396098), true);

		public static SignalCatalog.Signal TertiarySignal = new SignalCatalog.Signal(StringResources.GetString(-1076396118), true);

		public static SignalCatalog.Signal QuaternarySignal = new SignalCatalog.Signal(StringResources.GetString(-1076396218), true);

		public static SignalCatalog.Signal QuinarySignal = new SignalCatalog.Signal(StringResources.GetString(-1076396173), false);

		private Signal(string referenceName, bool isValueOfReferenceName = true) : base(referenceName, Array.Empty<IAttribute>())
		{
			if (isValueOfReferenceName)
			{
				AddAttributes(new IAttribute[]
				{
					new ErrorDetail(StringResources.GetString(-1076396276), new ErrorValue(StringResources.GetString(-1076396249)))
				});
			}
			// Runs after the optional AddAttributes, so any detail is in place first.
			Complete();
		}
	}
}
