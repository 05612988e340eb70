/*
 * Defines five fixed fault kinds, each an ErrorDefinition named by a resource string. The private
 * constructor attaches one extra detail when its flag is true, then calls Complete in every case,
 * so the flag decides the attribute set before completion. Fields are readonly, and the class is
 * not partial, so these five are the only instances.
 */
using System;

/// <summary>
/// Catalog of predefined fault kinds.
/// </summary>
internal sealed class ErrorCatalog2 : CatalogBase, IDescribable, IIdentified, IExportable
{
	/// <summary>
	/// A predefined fault kind.
	/// </summary>
	public sealed class FaultKind : ErrorDefinition
	{
		/// <summary>
		/// False here and for QuinaryFault, so these two carry only the name and no extra detail.
		/// </summary>
		public static readonly ErrorCatalog2.FaultKind PrimaryFault = new ErrorCatalog2.FaultKind(StringResources.GetString(-1076396148), false);

		public static readonly ErrorCatalog2.FaultKind SecondaryFault = new ErrorCatalog2.FaultKind(StringResources.GetString(-1076396098), true);

		public static readonly ErrorCatalog2.FaultKind TertiaryFault = new ErrorCatalog2.FaultKind(StringResources.GetString(-1076396118), true);

		public static readonly ErrorCatalog2.FaultKind QuaternaryFault = new ErrorCatalog2.FaultKind(StringResources.GetString(-1076396218), true);

		public static readonly ErrorCatalog2.FaultKind QuinaryFault = new ErrorCatalog2.FaultKind(StringResources.GetString(-1076396173), false);

		private FaultKind(string referenceName, bool isValueOfReferenceName = true) : base(referenceName, Array.Empty<IAttribute>())
		{
			// The flag defaults to true, so a call that omits it also gets the detail.
			if (isValueOfReferenceName)
			{
				AddAttributes(new IAttribute[]
				{
					new ErrorDetail(StringResources.GetString(-1076396276), new ErrorValue(StringResources.GetString(-1076403224)))
				});
			}
			Complete();
		}
	}
}
