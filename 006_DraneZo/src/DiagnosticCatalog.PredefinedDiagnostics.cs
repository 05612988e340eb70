using System;

/// <summary>
/// Catalog of predefined diagnostics.
/// </summary>
internal abstract partial class DiagnosticCatalog : CatalogBase
{
	/// <summary>
	/// A predefined diagnostic.
	/// </summary>
	public sealed partial class Diagnostic : ErrorDefinition
	{
		/// <summary>
		/// Both diagnostics start with an empty attribute list.
		/// </summary>
		public static DiagnosticCatalog.Diagnostic FirstDiagnostic = new DiagnosticCatalog.Diagnostic(StringResources.GetString(-1076399489), Array.Empty<IAttribute>());

		public static DiagnosticCatalog.Diagnostic SecondDiagnostic = new DiagnosticCatalog.Diagnostic(StringResources.GetString(-1076399510), Array.Empty<IAttribute>());
	}
}
