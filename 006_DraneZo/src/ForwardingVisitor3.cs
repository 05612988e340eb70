/// <summary>
/// Wraps another RenderHostBase and hands each call it overrides straight to that wrapped host. A
/// derived class can then change a few members and leave the rest behaving exactly as the target
/// does. Every override here calls the single inner host with the same argument and returns its
/// result unchanged. After construction the wrapper reads or writes no state of its own. The class
/// is abstract, so it is used only through subclasses that intercept selected calls before
/// forwarding them or instead of forwarding them, and rules about call order, such as pairing
/// sessions or pauses, are left to the inner host.
/// </summary>
internal abstract class ForwardingVisitor3 : RenderHostBase
{
    /// <summary>
    /// The wrapped host, set once in the constructor and the target of every forwarded call; being
    /// readonly, it cannot be swapped for another host partway through use.
    /// </summary>
    private readonly RenderHostBase inner;

    /// <summary>
    /// The base constructor gets the target's context as it stands at construction, so the target
    /// must already answer GetContext; a null target throws here, before inner is assigned.
    /// </summary>
    public ForwardingVisitor3(RenderHostBase target) : base(target.GetContext())
    {
        inner = target;
    }

    /// <summary>
    /// Reads the context from inner on each call rather than using the value handed to the base
    /// constructor, so callers see whatever the wrapped host reports now.
    /// </summary>
    public override DocumentContext2 GetContext()
    {
        return inner.GetContext();
    }

    /// <summary>
    /// The registry comes from inner too, so lookups made through the wrapper and lookups made on
    /// the target resolve against the same registry.
    /// </summary>
    public override FontRegistry3 GetFontRegistry()
    {
        return inner.GetFontRegistry();
    }

    /// <summary>
    /// Begin and end are forwarded separately, and the inner host sees a balanced session only
    /// while both still reach it; a subclass that intercepts one should treat the other the same
    /// way.
    /// </summary>
    public override void BeginSession()
    {
        inner.BeginSession();
    }

    public override void EndSession()
    {
        inner.EndSession();
    }

    /// <summary>
    /// Each Add/Remove listener pair registers with inner and removes from inner. An item added
    /// through the wrapper can therefore be removed directly on the target, and the reverse also
    /// works. A subclass that overrides only one side of a pair loses that symmetry.
    /// </summary>
    public override void AddMbkListener(Expression2 item)
    {
        inner.AddMbkListener(item);
    }

    public override void RemoveMbkListener(Expression2 item)
    {
        inner.RemoveMbkListener(item);
    }

    public override void AddPxmListener(Declaration2 item)
    {
        inner.AddPxmListener(item);
    }

    public override void RemovePxmListener(Declaration2 item)
    {
        inner.RemovePxmListener(item);
    }

    public override void AddIswListener(BlockArea item)
    {
        inner.AddIswListener(item);
    }

    public override void RemoveIswListener(BlockArea item)
    {
        inner.RemoveIswListener(item);
    }

    public override void AddVboListener(DocumentMarker item)
    {
        inner.AddVboListener(item);
    }

    public override void RemoveVboListener(DocumentMarker item)
    {
        inner.RemoveVboListener(item);
    }

    public override void AddTciListener(TemplateElement2 item)
    {
        inner.AddTciListener(item);
    }

    public override void RemoveTciListener(TemplateElement2 item)
    {
        inner.RemoveTciListener(item);
    }

    public override void AddFviListener(NamespaceRule item)
    {
        inner.AddFviListener(item);
    }

    public override void RemoveFviListener(NamespaceRule item)
    {
        inner.RemoveFviListener(item);
    }

    public override void AddObqListener(ComputedStyleBox item)
    {
        inner.AddObqListener(item);
    }

    public override void RemoveObqListener(ComputedStyleBox item)
    {
        inner.RemoveObqListener(item);
    }

    public override void AddOgrListener(BoxModel item)
    {
        inner.AddOgrListener(item);
    }

    public override void RemoveOgrListener(BoxModel item)
    {
        inner.RemoveOgrListener(item);
    }

    public override void AddSvvListener(ShapeLayer3 item)
    {
        inner.AddSvvListener(item);
    }

    public override void RemoveSvvListener(ShapeLayer3 item)
    {
        inner.RemoveSvvListener(item);
    }

    public override void AddLncListener(AssignNode item)
    {
        inner.AddLncListener(item);
    }

    public override void RemoveLncListener(AssignNode item)
    {
        inner.RemoveLncListener(item);
    }

    public override void AddFfkListener(ContainerNode3 item)
    {
        inner.AddFfkListener(item);
    }

    public override void RemoveFfkListener(ContainerNode3 item)
    {
        inner.RemoveFfkListener(item);
    }

    public override void AddHgpListener(RegisteredComponent item)
    {
        inner.AddHgpListener(item);
    }

    public override void RemoveHgpListener(RegisteredComponent item)
    {
        inner.RemoveHgpListener(item);
    }

    public override void AddOurListener(BridgeNode item)
    {
        inner.AddOurListener(item);
    }

    public override void RemoveOurListener(BridgeNode item)
    {
        inner.RemoveOurListener(item);
    }

    public override void AddOrcListener(ScopedElement item)
    {
        inner.AddOrcListener(item);
    }

    public override void RemoveOrcListener(ScopedElement item)
    {
        inner.RemoveOrcListener(item);
    }

    public override void AddDwhListener(ProfileComponent item)
    {
        inner.AddDwhListener(item);
    }

    public override void RemoveDwhListener(ProfileComponent item)
    {
        inner.RemoveDwhListener(item);
    }

    public override void AddHuhListener(ImageXObjectInfo item)
    {
        inner.AddHuhListener(item);
    }

    public override void RemoveHuhListener(ImageXObjectInfo item)
    {
        inner.RemoveHuhListener(item);
    }

    public override void AddBnwListener(BlockLayoutRenderer item)
    {
        inner.AddBnwListener(item);
    }

    public override void RemoveBnwListener(BlockLayoutRenderer item)
    {
        inner.RemoveBnwListener(item);
    }

    public override void AddAbkjListener(FlowLayoutBlock item)
    {
        inner.AddAbkjListener(item);
    }

    public override void RemoveAbkjListener(FlowLayoutBlock item)
    {
        inner.RemoveAbkjListener(item);
    }

    public override void AddRljListener(TrackedElement item)
    {
        inner.AddRljListener(item);
    }

    public override void RemoveRljListener(TrackedElement item)
    {
        inner.RemoveRljListener(item);
    }

    public override void AddTgbListener(AttachableItem item)
    {
        inner.AddTgbListener(item);
    }

    public override void RemoveTgbListener(AttachableItem item)
    {
        inner.RemoveTgbListener(item);
    }

    public override void AddLxListener(ScriptElement item)
    {
        inner.AddLxListener(item);
    }

    public override void RemoveLxListener(ScriptElement item)
    {
        inner.RemoveLxListener(item);
    }

    /// <summary>
    /// Pause and resume go to the inner host directly, so any nesting or matching rules belong to
    /// inner; the wrapper keeps no count of its own.
    /// </summary>
    public override void PauseUpdates()
    {
        inner.PauseUpdates();
    }

    public override void ResumeUpdates()
    {
        inner.ResumeUpdates();
    }

    public override void AddZpgListener(LinkProperties item)
    {
        inner.AddZpgListener(item);
    }

    public override void RemoveZpgListener(LinkProperties item)
    {
        inner.RemoveZpgListener(item);
    }

    /// <summary>
    /// The Process methods pass the item on without inspecting it, so a null item reaches inner as
    /// it is.
    /// </summary>
    public override void ProcessAox(SourceFileInfo item)
    {
        inner.ProcessAox(item);
    }

    /// <summary>
    /// The wrapper buffers nothing, so flushing inner covers every call that passed through it.
    /// </summary>
    public override void Flush()
    {
        inner.Flush();
    }

    public override void AddAayiListener(LocatedElement item)
    {
        inner.AddAayiListener(item);
    }

    public override void RemoveAayiListener(LocatedElement item)
    {
        inner.RemoveAayiListener(item);
    }

    public override void AddMcnListener(RequestRouter item)
    {
        inner.AddMcnListener(item);
    }

    public override void RemoveMcnListener(RequestRouter item)
    {
        inner.RemoveMcnListener(item);
    }

    public override void AddBhcListener(AnnotationHandler item)
    {
        inner.AddBhcListener(item);
    }

    public override void RemoveBhcListener(AnnotationHandler item)
    {
        inner.RemoveBhcListener(item);
    }

    public override void AddRrnListener(MarkupElement2 item)
    {
        inner.AddRrnListener(item);
    }

    public override void RemoveRrnListener(MarkupElement2 item)
    {
        inner.RemoveRrnListener(item);
    }

    public override void AddKxxListener(TemplateElement item)
    {
        inner.AddKxxListener(item);
    }

    public override void RemoveKxxListener(TemplateElement item)
    {
        inner.RemoveKxxListener(item);
    }

    /// <summary>
    /// Forwarded like the other Process methods; any validation of the cell happens in inner.
    /// </summary>
    public override void ProcessBap(CharacterCell item)
    {
        inner.ProcessBap(item);
    }

    public override void ProcessKwl(ChildBuilder item)
    {
        inner.ProcessKwl(item);
    }

    public override void AddObcListener(ExternalGraphic item)
    {
        inner.AddObcListener(item);
    }

    public override void RemoveObcListener(ExternalGraphic item)
    {
        inner.RemoveObcListener(item);
    }

    /// <summary>
    /// Returns whatever inner returns, with no wrapping, so the caller works with the target's own
    /// default value.
    /// </summary>
    public override RecordBuffer GetDefaultVm()
    {
        return inner.GetDefaultVm();
    }
}
