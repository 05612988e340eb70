using System.Runtime.InteropServices;

/// <summary>
/// Node made of a lead renderer, a primary list and a main renderer, which are always present, plus
/// an optional extra renderer, alternate list and trail renderer.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.DIgnoreConstruct)]
internal sealed class CompositeNode3 : RenderProcessorBase
{
    private readonly GroupCollection2 primaryList;

    private readonly ValueRenderer mainRenderer;

    private readonly ValueRenderer leadRenderer;

    private readonly GroupCollection2 alternateList;

    private readonly ValueRenderer trailRenderer;

    private readonly ValueRenderer extraRenderer;

    /// <summary> 
    /// Initializes a new instance of the <see cref="CompositeNode3"/> class.
    /// </summary>
    /// <param name="creator">Creator.</param> 
    /// <param name="leadRenderer">The lead renderer.</param>
    /// <param name="primaryList">The primary list.</param>
    /// <param name="mainRenderer">The main renderer.</param>
    /// <param name="extraRenderer">The optional extra renderer.</param> 
    /// <param name="alternateList">The optional alternate list.</param>
    /// <param name="trailRenderer">The optional trail renderer.</param>
    private CompositeNode3(Exporter creator, ValueRenderer leadRenderer, GroupCollection2 primaryList, ValueRenderer mainRenderer, ValueRenderer extraRenderer, GroupCollection2 alternateList, ValueRenderer trailRenderer) : base(creator)
    {
        // The parts are stored without null checks; WriteChildren will fail later if a required
        // part is null.
        this.leadRenderer = leadRenderer;
        this.primaryList = primaryList;
        this.mainRenderer = mainRenderer;
        this.extraRenderer = extraRenderer;
        this.alternateList = alternateList;
        this.trailRenderer = trailRenderer;
    }

    /// <summary>
    /// Gets the name of the node.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580268039);
    }

    /// <summary>
    /// Creates a new instance of data structure.
    /// </summary> 
    /// <param name="creator">Creator.</param>
    /// <param name="leadRenderer">The lead renderer.</param>
    /// <param name="primaryList">The primary list.</param> 
    /// <param name="mainRenderer">The main renderer.</param> 
    /// <param name="extraRenderer">The optional extra renderer.</param> 
    /// <param name="alternateList">The optional alternate list.</param>
    /// <param name="trailRenderer">The optional trail renderer.</param>
    /// <returns>The instance.</returns>
    internal static CompositeNode3 Create(Exporter creator, ValueRenderer leadRenderer, GroupCollection2 primaryList, ValueRenderer mainRenderer, ValueRenderer extraRenderer, GroupCollection2 alternateList, ValueRenderer trailRenderer)
    {
        return new CompositeNode3(creator, leadRenderer, primaryList, mainRenderer, extraRenderer, alternateList, trailRenderer);
    }

    /// <summary> 
    /// Accepts the specified visitor. 
    /// </summary> 
    /// <param name="visitor">The visitor.</param>
    public override void Accept(NodeVisitor7 visitor)
    {
        visitor.VisitAction(this);
    }

    /// <summary> 
    /// Writes the child parts.
    /// </summary> 
    /// <param name="writer">The writer.</param>
    protected override void WriteChildren(NotifyingTextWriter writer)
    {
        // Output order is fixed: lead, primary, main, then the extra, alternate and trail parts
        // when present.
        leadRenderer.Write(writer);
        primaryList.Write(writer);
        mainRenderer.Write(writer);

        // Optional parts that are null are skipped; the lead, primary and main parts are written
        // without any check.
        if (extraRenderer != null)
        {
            extraRenderer.Write(writer);
        }

        if (alternateList != null)
        {
            alternateList.Write(writer);
        }

        if (trailRenderer != null)
        {
            trailRenderer.Write(writer);
        }
    }

    /// <summary>
    /// Gets the alternate list if present, otherwise the primary list.
    /// </summary> 
    public GroupCollection2 GetEffectiveList()
    {
        // When the alternate list is present it replaces the primary list for callers, though both
        // are still written.
        return alternateList != null ? alternateList : primaryList;
    }

    /// <summary>
    /// Gets the primary list.
    /// </summary> 
    public GroupCollection2 GetPrimaryList()
    {
        return primaryList;
    }
}
