/// <summary>
/// Base class for render hosts: it keeps a DocumentContext2 and a FontRegistry3 built for it, and
/// offers a long list of virtual hooks for subclasses to override. Apart from the constructor and
/// the two getters, every hook here does nothing, and GetDefaultVm returns null, so a subclass
/// overrides only the calls it needs. Add and Remove hooks come in pairs that take the same
/// argument type, with session, update and flush calls among them.
/// </summary>
internal abstract class RenderHostBase
{
    /// <summary>
    /// Set once by the constructor from its argument; subclasses read it directly or through
    /// GetContext.
    /// </summary>
    protected DocumentContext2 Context;
    /// <summary>
    /// Built fresh in the constructor rather than passed in, so each host starts with its own
    /// registry.
    /// </summary>
    protected FontRegistry3 Registry;

    /// <summary>
    /// textState must not be null, because the constructor calls GetStateHolder on it at once.
    /// </summary>
    public RenderHostBase(DocumentContext2 textState) : base()
    {
        Context = textState;
        // The registry has to exist before its handler can be attached on the next lines.
        Registry = new FontRegistry3();
        // The handler is built around the state holder of the same context stored above, which
        // links the registry to that document's state.
        var forwarder = new LoggerForwarder(textState.GetStateHolder());
        Registry.SetHandler(forwarder);
        
    }

    /// <summary>
    /// Virtual, so a subclass can supply a different context; the base returns the stored field.
    /// </summary>
    public virtual DocumentContext2 GetContext()
    {
        return Context;
    }

    /// <summary>
    /// Returns the registry created in the constructor unless overridden.
    /// </summary>
    public virtual FontRegistry3 GetRegistry()
    {
        return Registry;
    }

    /// <summary>
    /// Session bracketing does nothing here; a subclass that needs setup and teardown overrides
    /// both BeginSession and EndSession.
    /// </summary>
    public virtual void BeginSession()
    {
        return;
    }

    public virtual void EndSession()
    {
        return;
    }

    /// <summary>
    /// Each Add/Remove listener pair below is empty in the base, so overriding only the Add half
    /// leaves removal doing nothing.
    /// </summary>
    public virtual void AddMbkListener(Expression2 expression)
    {
        return;
    }

    public virtual void RemoveMbkListener(Expression2 expression)
    {
        return;
    }

    public virtual void AddPxmListener(Declaration2 declaration)
    {
        return;
    }

    public virtual void RemovePxmListener(Declaration2 declaration)
    {
        return;
    }

    public virtual void AddIswListener(BlockArea area)
    {
        return;
    }

    public virtual void RemoveIswListener(BlockArea area)
    {
        return;
    }

    public virtual void AddVboListener(DocumentMarker marker)
    {
        return;
    }

    public virtual void RemoveVboListener(DocumentMarker marker)
    {
        return;
    }

    public virtual void AddTciListener(TemplateElement2 element)
    {
        return;
    }

    public virtual void RemoveTciListener(TemplateElement2 element)
    {
        return;
    }

    public virtual void AddFviListener(NamespaceRule rule)
    {
        return;
    }

    public virtual void RemoveFviListener(NamespaceRule rule)
    {
        return;
    }

    public virtual void AddObqListener(ComputedStyleBox box)
    {
        return;
    }

    public virtual void RemoveObqListener(ComputedStyleBox box)
    {
        return;
    }

    public virtual void AddOgrListener(BoxModel box)
    {
    }

    public virtual void RemoveOgrListener(BoxModel box)
    {
        return;
    }

    public virtual void AddSvvListener(ShapeLayer3 layer)
    {
        return;
    }

    public virtual void RemoveSvvListener(ShapeLayer3 layer)
    {
        return;
    }

    public virtual void AddLncListener(AssignNode node)
    {
        return;
    }

    public virtual void RemoveLncListener(AssignNode node)
    {
        return;
    }

    public virtual void AddFfkListener(ContainerNode3 node)
    {
        return;
    }

    public virtual void RemoveFfkListener(ContainerNode3 node)
    {
        return;
    }

    public virtual void AddHgpListener(RegisteredComponent component)
    {
        return;
    }

    public virtual void RemoveHgpListener(RegisteredComponent component)
    {
        return;
    }

    public virtual void AddOurListener(BridgeNode node)
    {
        return;
    }

    public virtual void RemoveOurListener(BridgeNode node)
    {
        return;
    }

    public virtual void AddOrcListener(ScopedElement element)
    {
        return;
    }

    public virtual void RemoveOrcListener(ScopedElement element)
    {
        return;
    }

    public virtual void AddDwhListener(ProfileComponent component)
    {
        return;
    }

    public virtual void RemoveDwhListener(ProfileComponent component)
    {
        return;
    }

    public virtual void AddHuhListener(ImageXObjectInfo image)
    {
        return;
    }

    public virtual void RemoveHuhListener(ImageXObjectInfo image)
    {
        return;
    }

    public virtual void AddBnwListener(BlockLayoutRenderer renderer)
    {
        return;
    }

    public virtual void RemoveBnwListener(BlockLayoutRenderer renderer)
    {
        return;
    }

    public virtual void AddAbkjListener(FlowLayoutBlock block)
    {
        return;
    }

    public virtual void RemoveAbkjListener(FlowLayoutBlock block)
    {
        return;
    }

    public virtual void AddRljListener(TrackedElement element)
    {
        return;
    }

    public virtual void RemoveRljListener(TrackedElement element)
    {
        return;
    }

    public virtual void AddTgbListener(AttachableItem item)
    {
        return;
    }

    public virtual void RemoveTgbListener(AttachableItem item)
    {
        return;
    }

    public virtual void AddLxListener(ScriptElement element)
    {
        return;
    }

    public virtual void RemoveLxListener(ScriptElement element)
    {
        return;
    }

    /// <summary>
    /// PauseUpdates and ResumeUpdates are empty, so calls made between them behave as they would
    /// without them unless a subclass overrides both.
    /// </summary>
    public virtual void PauseUpdates()
    {
        return;
    }

    public virtual void ResumeUpdates()
    {
        return;
    }

    public virtual void AddZpgListener(LinkProperties properties)
    {
        return;
    }

    public virtual void RemoveZpgListener(LinkProperties properties)
    {
        return;
    }

    /// <summary>
    /// Processing hook for a SourceFileInfo; the base ignores its argument.
    /// </summary>
    public virtual void ProcessAox(SourceFileInfo sourceFile)
    {
        return;
    }

    /// <summary>
    /// Flush does nothing here, so calling it on a host that does not override it has no effect.
    /// </summary>
    public virtual void Flush()
    {
        return;
    }

    public virtual void AddAayiListener(LocatedElement element)
    {
        return;
    }

    public virtual void RemoveAayiListener(LocatedElement element)
    {
        return;
    }

    /// <summary>
    /// These later hooks follow the same empty pattern, and none of them touches Context or
    /// Registry.
    /// </summary>
    public virtual void AddMcnListener(RequestRouter router)
    {
        return;
    }

    public virtual void RemoveMcnListener(RequestRouter router)
    {
        return;
    }

    public virtual void AddBhcListener(AnnotationHandler handler)
    {
        return;
    }

    public virtual void RemoveBhcListener(AnnotationHandler handler)
    {
        return;
    }

    public virtual void AddRrnListener(MarkupElement2 element)
    {
        return;
    }

    public virtual void RemoveRrnListener(MarkupElement2 element)
    {
        return;
    }

    public virtual void AddKxxListener(TemplateElement element)
    {
        return;
    }

    public virtual void RemoveKxxListener(TemplateElement element)
    {
    }

    /// <summary>
    /// ProcessBap and ProcessKwl accept their arguments and discard them in the base.
    /// </summary>
    public virtual void ProcessBap(CharacterCell cell)
    {
    }

    public virtual void ProcessKwl(ChildBuilder builder)
    {
        return;
    }

    public virtual void AddObcListener(ExternalGraphic graphic)
    {
    }

    public virtual void RemoveObcListener(ExternalGraphic graphic)
    {
        return;
    }

    /// <summary>
    /// Returns null in the base, so a caller that uses the default must handle a missing
    /// RecordBuffer or use a subclass that overrides this.
    /// </summary>
    public virtual RecordBuffer GetDefaultVm()
    {
        return null;
    }
}
