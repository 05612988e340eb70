/*
 * Holds the state of one rendering pass: the glyph document it was made for, an image list created
 * with it, a pipeline that is set afterwards, a sequence number, options and an index.
 * ResolveColor reads through the pipeline's owner on its first call and caches the kind it gets,
 * so SetPipeline must run before ResolveColor is first called.
 */
using System;

internal sealed class RenderContext7 
{ 
    /// <summary>
    /// Document.
    /// </summary>
    private Glyph document;
    /// <summary>
    /// Images.
    /// </summary>
    private ImageList images;
    /// <summary>
    /// Pipeline.
    /// </summary>
    private ElementCollection pipeline;
    /// <summary>
    /// Cached result of <see cref="ResolveColor"/>.
    /// </summary>
    private System.Nullable<LayoutItem4.LayoutKind> resolved;
    /// <summary>
    /// Sequence number.
    /// </summary>
    private ulong sequence;
    /// <summary>
    /// Options.
    /// </summary>
    internal EntryHeader Options;
    /// <summary>
    /// Index, -1 when not set.
    /// </summary>
    internal int Index = -1;
    /// <summary>
    /// Initializes a new instance with the specified document.
    /// </summary>
    /// <param name="glyph">Document.</param>
    internal RenderContext7(Glyph glyph) 
    { 
        document = glyph; 
        // The image list is always created here, while the pipeline stays null until SetPipeline
        // is called.
        images = new ImageList(); 
    }
    
    /// <summary>
    /// Initializes a new instance with the specified document and sequence number.
    /// </summary>
    /// <param name="glyph">Document.</param>
    /// <param name="value">Sequence number.</param>
    internal RenderContext7(Glyph glyph, ulong value) 
    { 
        document = glyph; 
        images = new ImageList(); 
        SetSequence(value); 
    }
    
    /// <summary>
    /// Gets document.
    /// </summary>
    /// <returns>Returns document.</returns>
    public Glyph GetDocument() { return document; }
    
    /// <summary>
    /// Gets images.
    /// </summary>
    /// <returns>Images.</returns>
    public ImageList GetImages() { return images; }
    
    /// <summary>
    /// Gets pipeline.
    /// </summary>
    /// <returns>Returns pipeline.</returns>
    public ElementCollection GetPipeline() { return pipeline; }
    
    /// <summary>
    /// Sets pipeline.
    /// </summary>
    /// <param name="value">Pipeline.</param>
    public void SetPipeline(ElementCollection value) { pipeline = value; }
    
    /// <summary>
    /// Gets the sequence number.
    /// </summary>
    /// <returns>Sequence number.</returns>
    internal ulong GetSequence() { return sequence; }
    
    /// <summary>
    /// Sets the sequence number.
    /// </summary>
    /// <param name="value">Sequence number.</param>
    internal void SetSequence(ulong value) { sequence = value; }
    
    /// <summary>
    /// Resolves the kind once and caches it.
    /// </summary>
    /// <returns>Returns the resolved kind.</returns>
    public LayoutItem4.LayoutKind ResolveColor() 
    {
        // The kind is computed only once. Later calls return the cached value, even if the
        // pipeline has been replaced since.
        if (!resolved.HasValue) 
        {
            // When the owner's eani check is false, the zero value of LayoutKind is cached and the
            // owner chain is not read. A null pipeline throws NullReferenceException at this
            // point.
            resolved = (pipeline.GetOwner().eani() ? LayoutItem4.FromCode(pipeline.GetOwner().eanr().__n0b73f6506d65c31e0cda82bf().flzc().GetPrimary().blmu(document)) : default(LayoutItem4.LayoutKind));
        }

        return resolved.Value;
    }
}
