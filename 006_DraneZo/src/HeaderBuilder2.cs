using System.Runtime.InteropServices;

/// <summary>
/// Class to fetch the customizable parameters in case of the enrichment request
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Public)]
internal sealed class HeaderBuilder2 : ModelHolder
{
	// Represent entity mode
	private NodeKind2 kind;

	// Represents bit value for specific enrichments
	private NodeFlags characteristics;

	// Represents alignment to be used
	private AlignmentKind2 alignment;

	// Represent version
	private VersionKind version;

	/// <summary>
	/// Constructor to initialize the HeaderBuilder2 object
	/// </summary>
	public HeaderBuilder2()
	{
		// Defaults set on every new instance; Create and CreateDefault start from these values.
		Alignment((AlignmentKind2)0);
		Version((VersionKind)1);
		Kind((NodeKind2)1);
		// The flag value 135167 is the default enrichment set; CreateDefault adds its own bits on
		// top with OR.
		Characteristics((NodeFlags)135167);
	}

	/// <summary>
	/// Gets the bit value indicating chosen enrichments
	/// </summary>
	/// <returns>Returns bit values combined to represent enrichments used.</returns>
	public ModuleFlags GetOptions()
	{
		// The public options are converted flag by flag, so a bit with no named counterpart in
		// both enums is dropped.
		return ToModuleFlags(Characteristics());
	}

	/// <summary>
	/// Set the bit value corresponding to the enrichment to be used.
	/// </summary>
	/// <param name="value">Bit value of enrichment type</param>
	public void SetOptions(ModuleFlags value)
	{
		Characteristics(ToNodeFlags(value));
	}

	/// <summary>
	/// Gets the entity mode for enrichment
	/// </summary>
	/// <returns>Returns enrichment entity mode</returns>
	public NodeKind2 Kind()
	{
		return kind;
	}

	/// <summary>
	/// Sets the entity mode for enrichment
	/// </summary>
	/// <param name="value">as an enum value</param>
	public void Kind(NodeKind2 value)
	{
		kind = value;
	}

	/// <summary>
	/// Creates an instance with the default settings
	/// </summary>
	/// <returns>Returns the new instance</returns>
	public static HeaderBuilder2 Create()
	{
		var request = new HeaderBuilder2();
		return request;
	}

	/// <summary>
	/// Creates an instance with the inline and markdown enrichments added and the entity mode set to inline with metadata
	/// </summary>
	/// <returns>Returns the new instance</returns>
	public static HeaderBuilder2 CreateDefault()
	{
		var request = Create();
		// Adds to the constructor defaults rather than replacing them, so bits already set stay
		// set.
		request.Characteristics(request.Characteristics() | NodeFlags.ModifiedInline | NodeFlags.SourcePageIndex | NodeFlags.MarkdownSyntax | NodeFlags.ModifiedMarkdownSyntax);
		request.Kind(NodeKind2.InlineWithMetadata);

		return request;
	}

	/// <summary>
	/// Gets the bit value indicating chosen enrichments
	/// </summary>
	/// <returns>Returns bit values combined to represent enrichments used.</returns>
	internal NodeFlags Characteristics()
	{
		return characteristics;
	}

	/// <summary>
	/// Set the bit value of the enrichment to be used.
	/// </summary>
	/// <param name="value">Bit value of enrichment type</param>
	internal void Characteristics(NodeFlags value)
	{
		characteristics = value;
	}

	/// <summary>
	/// Gets the alignment to be used
	/// </summary>
	/// <returns>alignment to be used</returns>
	internal AlignmentKind2 Alignment()
	{
		return alignment;
	}

	/// <summary>
	/// Set the alignment to be used.
	/// </summary>
	/// <param name="value">alignment</param>
	internal void Alignment(AlignmentKind2 value)
	{
		alignment = value;
	}

	/// <summary>
	/// Gets the version
	/// </summary>
	/// <returns>Returns the version</returns>
	internal VersionKind Version()
	{
		return version;
	}

	/// <summary>
	/// Set the version.
	/// </summary>
	/// <param name="value">version</param>
	internal void Version(VersionKind value)
	{
		version = value;
	}

	/// <summary>
	/// Converts NodeFlags to ModuleFlags using bit manipulation.
	/// </summary>
	/// <param name="options">NodeFlags value</param>
	/// <returns>Equivalent ModuleFlags value</returns>
	private ModuleFlags ToModuleFlags(NodeFlags options)
	{
		// Each named flag is tested and copied on its own, so the result holds only bits known to
		// both enums, whatever their numeric values.
		ModuleFlags flags = ModuleFlags.None;
		if ((options & NodeFlags.HierarchicalIntegration) == NodeFlags.HierarchicalIntegration)
		{
			flags |= ModuleFlags.HierarchicalIntegration;
		}

		if ((options & NodeFlags.ReadingOrder) == NodeFlags.ReadingOrder)
		{
			flags |= ModuleFlags.ReadingOrder;
		}

		if ((options & NodeFlags.Chart) == NodeFlags.Chart)
		{
			flags |= ModuleFlags.Chart;
		}

		if ((options & NodeFlags.ChartScore) == NodeFlags.ChartScore)
		{
			flags |= ModuleFlags.ChartScore;
		}

		if ((options & NodeFlags.Language) == NodeFlags.Language)
		{
			flags |= ModuleFlags.Language;
		}

		if ((options & NodeFlags.LanguageScore) == NodeFlags.LanguageScore)
		{
			flags |= ModuleFlags.LanguageScore;
		}

		if ((options & NodeFlags.Classification) == NodeFlags.Classification)
		{
			flags |= ModuleFlags.Classification;
		}

		if ((options & NodeFlags.ClassificationScore) == NodeFlags.ClassificationScore)
		{
			flags |= ModuleFlags.ClassificationScore;
		}

		if ((options & NodeFlags.TableClassification) == NodeFlags.TableClassification)
		{
			flags |= ModuleFlags.TableClassification;
		}

		if ((options & NodeFlags.TableClassificationScore) == NodeFlags.TableClassificationScore)
		{
			flags |= ModuleFlags.TableClassificationScore;
		}

		if ((options & NodeFlags.ModifiedHierarchicalIntegration) == NodeFlags.ModifiedHierarchicalIntegration)
		{
			flags |= ModuleFlags.ModifiedHierarchicalIntegration;
		}

		if ((options & NodeFlags.ModifiedReadingOrder) == NodeFlags.ModifiedReadingOrder)
		{
			flags |= ModuleFlags.ModifiedReadingOrder;
		}

		if ((options & NodeFlags.ModifiedInline) == NodeFlags.ModifiedInline)
		{
			flags |= ModuleFlags.ModifiedInline;
		}

		if ((options & NodeFlags.SourcePageIndex) == NodeFlags.SourcePageIndex)
		{
			flags |= ModuleFlags.SourcePageIndex;
		}

		if ((options & NodeFlags.MarkdownSyntax) == NodeFlags.MarkdownSyntax)
		{
			flags |= ModuleFlags.MarkdownSyntax;
		}

		if ((options & NodeFlags.ModifiedMarkdownSyntax) == NodeFlags.ModifiedMarkdownSyntax)
		{
			flags |= ModuleFlags.ModifiedMarkdownSyntax;
		}

		if ((options & NodeFlags.ExtractedText) == NodeFlags.ExtractedText)
		{
			flags |= ModuleFlags.ExtractedText;
		}

		return flags;
	}

	/// <summary>
	/// Converts ModuleFlags to NodeFlags using bit manipulation.
	/// </summary>
	/// <param name="options">ModuleFlags value</param>
	/// <returns>Equivalent NodeFlags value</returns>
	private NodeFlags ToNodeFlags(ModuleFlags options)
	{
		// Mirror of ToModuleFlags; a change to the flag list has to be made in both methods to
		// keep the round trip lossless.
		NodeFlags flags = NodeFlags.None;

		if ((options & ModuleFlags.HierarchicalIntegration) == ModuleFlags.HierarchicalIntegration)
		{
			flags |= NodeFlags.HierarchicalIntegration;
		}

		if ((options & ModuleFlags.ReadingOrder) == ModuleFlags.ReadingOrder)
		{
			flags |= NodeFlags.ReadingOrder;
		}

		if ((options & ModuleFlags.Chart) == ModuleFlags.Chart)
		{
			flags |= NodeFlags.Chart;
		}

		if ((options & ModuleFlags.ChartScore) == ModuleFlags.ChartScore)
		{
			flags |= NodeFlags.ChartScore;
		}

		if ((options & ModuleFlags.Language) == ModuleFlags.Language)
		{
			flags |= NodeFlags.Language;
		}

		if ((options & ModuleFlags.LanguageScore) == ModuleFlags.LanguageScore)
		{
			flags |= NodeFlags.LanguageScore;
		}

		if ((options & ModuleFlags.Classification) == ModuleFlags.Classification)
		{
			flags |= NodeFlags.Classification;
		}

		if ((options & ModuleFlags.ClassificationScore) == ModuleFlags.ClassificationScore)
		{
			flags |= NodeFlags.ClassificationScore;
		}

		if ((options & ModuleFlags.TableClassification) == ModuleFlags.TableClassification)
		{
			flags |= NodeFlags.TableClassification;
		}

		if ((options & ModuleFlags.TableClassificationScore) == ModuleFlags.TableClassificationScore)
		{
			flags |= NodeFlags.TableClassificationScore;
		}

		if ((options & ModuleFlags.ModifiedHierarchicalIntegration) == ModuleFlags.ModifiedHierarchicalIntegration)
		{
			flags |= NodeFlags.ModifiedHierarchicalIntegration;
		}

		if ((options & ModuleFlags.ModifiedReadingOrder) == ModuleFlags.ModifiedReadingOrder)
		{
			flags |= NodeFlags.ModifiedReadingOrder;
		}

		if ((options & ModuleFlags.ModifiedInline) == ModuleFlags.ModifiedInline)
		{
			flags |= NodeFlags.ModifiedInline;
		}

		if ((options & ModuleFlags.SourcePageIndex) == ModuleFlags.SourcePageIndex)
		{
			flags |= NodeFlags.SourcePageIndex;
		}

		if ((options & ModuleFlags.MarkdownSyntax) == ModuleFlags.MarkdownSyntax)
		{
			flags |= NodeFlags.MarkdownSyntax;
		}

		if ((options & ModuleFlags.ModifiedMarkdownSyntax) == ModuleFlags.ModifiedMarkdownSyntax)
		{
			flags |= NodeFlags.ModifiedMarkdownSyntax;
		}

		if ((options & ModuleFlags.ExtractedText) == ModuleFlags.ExtractedText)
		{
			flags |= NodeFlags.ExtractedText;
		}

		return flags;
	}
}
