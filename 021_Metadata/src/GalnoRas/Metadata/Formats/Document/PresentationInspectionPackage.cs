using GalnoRas.Metadata.Common;
using System.Linq;


namespace GalnoRas.Metadata.Formats.Document;

/// <summary>
/// Represents the inspection results (comments and hidden slides)
/// for Microsoft PowerPoint document.
/// </summary>
public sealed class PresentationInspectionPackage : CustomPackage
{
    /// <summary>
    /// Told when comments or hidden slides are removed from this package.
    /// </summary>
    private readonly PresentationInspectionCache inspectionContext;
 
    internal PresentationInspectionPackage(PresentationInspectionCache inspectionContext)
        : base(MetadataType.Presentation)
    {
        this.inspectionContext = inspectionContext;
    }
 
    /// <summary>
    /// Gets the array of hidden presentation slides.
    /// </summary>
    public PresentationSlide[] HiddenSlides
    {
        get => GetValue(StringTable.GetTagName(-510285007)).ToArray<PresentationSlide>();
    }
 
    internal void SetHiddenSlides(PresentationSlide[] value)
    {
        SetValue(StringTable.GetTagName(-510285007), value);
    }
 
    /// <summary>
    /// Gets the array comments.
    /// </summary>
    public PresentationComment[] Comments
    {
        get => GetValue(StringTable.GetTagName(-510287322)).ToArray<PresentationComment>();
    }
 
    internal void SetComments(PresentationComment[] value)
    {
        SetValue(StringTable.GetTagName(-510287322), value);
    }
 
    /// <inheritdoc/>
    public override int RemoveProperties(Func<MetadataProperty, bool> predicate)
    {
        // Base removal runs first so the checks below see what the predicate left. A kind whose
        // property is gone reads as null and is released in the inspection cache, while a kind
        // still present keeps its entry.
        int removed = base.RemoveProperties(predicate);
        if (Comments == null)
            inspectionContext.Release(PresentationKind.Comments);
        if (HiddenSlides == null)
            inspectionContext.Release(PresentationKind.HiddenSlides);
        return removed;
    }
 
    /// <summary>
    /// Clears the package of comments.
    /// </summary>
    public void ClearComments()
    {
        // Routed through RemoveProperties so the cache release in the override also applies.
        RemoveProperties(p => p.Name == MetadataPropertyName.Document.Comments);
    }
 
    /// <summary>
    /// Clears the package of hidden slides.
    /// </summary>
    public void ClearHiddenSlides()
    {
        RemoveProperties(p => p.Name == MetadataPropertyName.Document.HiddenSlides);
    }
 
    /// <summary>
    /// Removes Inspection package.
    /// </summary>
    /// <returns>Count of removed properties.</returns>
    public override int Sanitize()
    {
        return 0;
    }
}
