/*
 * Hub that creates seven services, passing this hub to each one. The declaration list is set
 * first, ahead of every service constructor.
 */
using System.Collections.Generic;

internal sealed partial class ServiceHub
{
    internal readonly ShapeFormat groupsService;
    internal readonly FillFormat layoutService;
    internal readonly StyleRegistry styleService;
    internal readonly ContextHolder textService;
    internal readonly LinkRegistry linkService;
    internal readonly ImageRegistry imageService;
    internal readonly FontRegistry fontService;
    private List<DeclarationCollection> declarations;
    /// <summary>
    /// Initialization flag.
    /// </summary>
    private bool isInitialized;

    internal ServiceHub()
    {
        SetDeclarations(new List<DeclarationCollection>());
        groupsService = new ShapeFormat(this);
        layoutService = new FillFormat(this);
        styleService = new StyleRegistry(this);
        textService = new ContextHolder(this);
        linkService = new LinkRegistry(this);
        imageService = new ImageRegistry(this);
        fontService = new FontRegistry(this);
    }
}
