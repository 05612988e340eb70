/*
 * Tees every visitor event to two places: first the object held in current, then the base class,
 * which was built with the next host. current starts as a TreeEmitter and is swapped in two
 * bracketed cases: a fresh ActionRecorder between AddOurListener and RemoveOurListener, and the
 * shared placeholder between AddRrnListener and RemoveRrnListener. Each swap saves the old target
 * on the targets stack and restores it on the matching remove, so these pairs must nest strictly.
 * A recorder made inside an AddLncListener/RemoveLncListener pair is kept in that pair's recorders
 * slot and replayed into the restored target when the Lnc pair closes.
 */
using System.Collections.Generic;

internal sealed partial class ForwardingVisitor2 : ForwardingVisitor3
{
    /// <summary>
    /// Receives every forwarded call before the base class does. It is the emitter, a recorder or
    /// the placeholder, depending on which bracketed pairs are open.
    /// </summary>
    private RenderHostBase current;
    /// <summary>
    /// The target current starts with, built from the localizer passed to the constructor.
    /// </summary>
    private RenderHostBase emitter;
    /// <summary>
    /// Saved targets, one per open Our or Rrn pair. Each Remove pops the entry its Add pushed, so
    /// for an Rrn inside an Our the recorder is restored first and then the outer target.
    /// </summary>
    private System.Collections.Generic.Stack<RenderHostBase> targets = new System.Collections.Generic.Stack<RenderHostBase>();
    /// <summary>
    /// One slot per open Lnc pair. AddLncListener pushes null, and a closing Our pair inside it
    /// swaps that null for its recorder, so the slot holds either null or the recorder to replay.
    /// </summary>
    private System.Collections.Generic.Stack<RenderHostBase> recorders = new System.Collections.Generic.Stack<RenderHostBase>();
    /// <summary>
    /// A single instance reused for every Rrn pair, including nested ones, rather than a new object
    /// each time.
    /// </summary>
    private RenderHostBase placeholder = new ForwardingVisitor2.PlaceholderVisitor();
    public ForwardingVisitor2(ILocalizer localizer, RenderHostBase next) : base(next)
    {
        this.emitter = new TreeEmitter(localizer);
        this.current = emitter;
    }
    public override void BeginSession()
    {
        // Like every override here, the call reaches current before the base class, so the active
        // target sees an event ahead of the next host.
        this.current.BeginSession();
        base.BeginSession();
    }
    public override void EndSession()
    {
        this.current.EndSession();
        base.EndSession();
    }
    public override void AddMbkListener(Expression2 expression)
    {
        this.current.AddMbkListener(expression);
        base.AddMbkListener(expression);
    }
    public override void RemoveMbkListener(Expression2 expression)
    {
        this.current.RemoveMbkListener(expression);
        base.RemoveMbkListener(expression);
    }
    public override void AddPxmListener(Declaration2 declaration)
    {
        this.current.AddPxmListener(declaration);
        base.AddPxmListener(declaration);
    }
    public override void RemovePxmListener(Declaration2 declaration)
    {
        this.current.RemovePxmListener(declaration);
        base.RemovePxmListener(declaration);
    }
    public override void AddIswListener(BlockArea area)
    {
        this.current.AddIswListener(area);
        base.AddIswListener(area);
    }
    public override void RemoveIswListener(BlockArea area)
    {
        this.current.RemoveIswListener(area);
        base.RemoveIswListener(area);
    }
    public override void AddVboListener(DocumentMarker marker)
    {
        this.current.AddVboListener(marker);
        base.AddVboListener(marker);
    }
    public override void RemoveVboListener(DocumentMarker marker)
    {
        this.current.RemoveVboListener(marker);
        base.RemoveVboListener(marker);
    }
    public override void AddTciListener(TemplateElement2 template)
    {
        this.current.AddTciListener(template);
        base.AddTciListener(template);
    }
    public override void RemoveTciListener(TemplateElement2 template)
    {
        this.current.RemoveTciListener(template);
        base.RemoveTciListener(template);
    }
    public override void AddFviListener(NamespaceRule rule)
    {
        this.current.AddFviListener(rule);
        base.AddFviListener(rule);
    }
    public override void RemoveFviListener(NamespaceRule rule)
    {
        this.current.RemoveFviListener(rule);
        base.RemoveFviListener(rule);
    }
    public override void AddObqListener(ComputedStyleBox box)
    {
        this.current.AddObqListener(box);
        base.AddObqListener(box);
    }
    public override void RemoveObqListener(ComputedStyleBox box)
    {
        this.current.RemoveObqListener(box);
        base.RemoveObqListener(box);
    }
    public override void AddOgrListener(BoxModel boxModel)
    {
        this.current.AddOgrListener(boxModel);
        base.AddOgrListener(boxModel);
    }
    public override void RemoveOgrListener(BoxModel boxModel)
    {
        this.current.RemoveOgrListener(boxModel);
        base.RemoveOgrListener(boxModel);
    }
    public override void AddSvvListener(ShapeLayer3 layer)
    {
        this.current.AddSvvListener(layer);
        base.AddSvvListener(layer);
    }
    public override void RemoveSvvListener(ShapeLayer3 layer)
    {
        this.current.RemoveSvvListener(layer);
        base.RemoveSvvListener(layer);
    }
    public override void AddLncListener(AssignNode assign)
    {
        this.current.AddLncListener(assign);
        // Reserves this pair's recorder slot as null; a nested Our pair may later replace it with
        // its recorder.
        this.recorders.Push((RenderHostBase)null);
        base.AddLncListener(assign);
    }
    public override void RemoveLncListener(AssignNode assign)
    {
        // Pops the slot pushed by the matching AddLncListener. Casting null succeeds, so a pair
        // with no Our inside it skips the replay.
        ActionRecorder recorder = (ActionRecorder)this.recorders.Pop();
        if (recorder != null)
        {
            // Replays what the recorder received into the current target before that target gets
            // RemoveLncListener, so the Our content lands just ahead of the closing event for this
            // Lnc pair.
            recorder.Replay(this.current);
        }
        this.current.RemoveLncListener(assign);
        base.RemoveLncListener(assign);
    }
    public override void AddFfkListener(ContainerNode3 container)
    {
        this.current.AddFfkListener(container);
        base.AddFfkListener(container);
    }
    public override void RemoveFfkListener(ContainerNode3 container)
    {
        this.current.RemoveFfkListener(container);
        base.RemoveFfkListener(container);
    }
    public override void AddHgpListener(RegisteredComponent component)
    {
        this.current.AddHgpListener(component);
        base.AddHgpListener(component);
    }
    public override void RemoveHgpListener(RegisteredComponent component)
    {
        this.current.RemoveHgpListener(component);
        base.RemoveHgpListener(component);
    }
    public override void AddOurListener(BridgeNode bridge)
    {
        // Saves the current target so RemoveOurListener can restore it; nested Our or Rrn pairs
        // push above it.
        this.targets.Push(this.current);
        // From here until the matching remove, everything sent to current goes to this new
        // recorder instead of the saved target, while base still receives each call live.
        this.current = new ActionRecorder();
        this.current.AddOurListener(bridge);
        base.AddOurListener(bridge);
    }
    public override void RemoveOurListener(BridgeNode bridge)
    {
        // The remove goes to the recorder before the swap, so the recorder receives the whole Our
        // pair, opening and closing calls included.
        this.current.RemoveOurListener(bridge);
        // Discards the top slot, normally the null from an enclosing AddLncListener, and stores
        // this recorder in its place. With no enclosing Lnc pair the stack is empty and Pop throws
        // InvalidOperationException, and a second Our pair in the same Lnc pair replaces the first
        // recorder.
        this.recorders.Pop();
        this.recorders.Push(this.current);
        // Restores the saved target; from now on the recorder reaches a target only through
        // Replay.
        this.current = this.targets.Pop();
        base.RemoveOurListener(bridge);
    }
    public override void AddOrcListener(ScopedElement scoped)
    {
        this.current.AddOrcListener(scoped);
        base.AddOrcListener(scoped);
    }
    public override void RemoveOrcListener(ScopedElement scoped)
    {
        this.current.RemoveOrcListener(scoped);
        base.RemoveOrcListener(scoped);
    }
    public override void AddDwhListener(ProfileComponent profile)
    {
        this.current.AddDwhListener(profile);
        base.AddDwhListener(profile);
    }
    public override void RemoveDwhListener(ProfileComponent profile)
    {
        this.current.RemoveDwhListener(profile);
        base.RemoveDwhListener(profile);
    }
    public override void AddHuhListener(ImageXObjectInfo image)
    {
        this.current.AddHuhListener(image);
        base.AddHuhListener(image);
    }
    public override void RemoveHuhListener(ImageXObjectInfo image)
    {
        this.current.RemoveHuhListener(image);
        base.RemoveHuhListener(image);
    }
    public override void AddBnwListener(BlockLayoutRenderer renderer)
    {
        this.current.AddBnwListener(renderer);
        base.AddBnwListener(renderer);
    }
    public override void RemoveBnwListener(BlockLayoutRenderer renderer)
    {
        this.current.RemoveBnwListener(renderer);
        base.RemoveBnwListener(renderer);
    }
    public override void AddAbkjListener(FlowLayoutBlock block)
    {
        this.current.AddAbkjListener(block);
        base.AddAbkjListener(block);
    }
    public override void RemoveAbkjListener(FlowLayoutBlock block)
    {
        this.current.RemoveAbkjListener(block);
        base.RemoveAbkjListener(block);
    }
    public override void AddRljListener(TrackedElement tracked)
    {
        this.current.AddRljListener(tracked);
        base.AddRljListener(tracked);
    }
    public override void RemoveRljListener(TrackedElement tracked)
    {
        this.current.RemoveRljListener(tracked);
        base.RemoveRljListener(tracked);
    }
    public override void AddTgbListener(AttachableItem item)
    {
        this.current.AddTgbListener(item);
        base.AddTgbListener(item);
    }
    public override void RemoveTgbListener(AttachableItem item)
    {
        this.current.RemoveTgbListener(item);
        base.RemoveTgbListener(item);
    }
    public override void AddLxListener(ScriptElement script)
    {
        this.current.AddLxListener(script);
        base.AddLxListener(script);
    }
    public override void RemoveLxListener(ScriptElement script)
    {
        this.current.RemoveLxListener(script);
        base.RemoveLxListener(script);
    }
    public override void PauseUpdates()
    {
        this.current.PauseUpdates();
        base.PauseUpdates();
    }
    public override void ResumeUpdates()
    {
        this.current.ResumeUpdates();
        base.ResumeUpdates();
    }
    public override void AddZpgListener(LinkProperties link)
    {
        this.current.AddZpgListener(link);
        base.AddZpgListener(link);
    }
    public override void RemoveZpgListener(LinkProperties link)
    {
        this.current.RemoveZpgListener(link);
        base.RemoveZpgListener(link);
    }
    public override void ProcessAox(SourceFileInfo source)
    {
        this.current.ProcessAox(source);
        base.ProcessAox(source);
    }
    public override void Flush()
    {
        // Flush also goes to current first, so during an Our pair it reaches the recorder rather
        // than the emitter.
        this.current.Flush();
        base.Flush();
    }
    public override void AddAayiListener(LocatedElement located)
    {
        this.current.AddAayiListener(located);
        base.AddAayiListener(located);
    }
    public override void RemoveAayiListener(LocatedElement located)
    {
        this.current.RemoveAayiListener(located);
        base.RemoveAayiListener(located);
    }
    public override void AddMcnListener(RequestRouter router)
    {
        this.current.AddMcnListener(router);
        base.AddMcnListener(router);
    }
    public override void RemoveMcnListener(RequestRouter router)
    {
        this.current.RemoveMcnListener(router);
        base.RemoveMcnListener(router);
    }
    public override void AddBhcListener(AnnotationHandler handler)
    {
        this.current.AddBhcListener(handler);
        base.AddBhcListener(handler);
    }
    public override void RemoveBhcListener(AnnotationHandler handler)
    {
        this.current.RemoveBhcListener(handler);
        base.RemoveBhcListener(handler);
    }
    public override void AddRrnListener(MarkupElement2 markup)
    {
        // Saves the current target. Inside this pair every event goes to the placeholder, so the
        // emitter, or an open recorder, does not see the Rrn element or anything nested in it,
        // though base still does.
        this.targets.Push(this.current);
        this.current = this.placeholder;
        this.current.AddRrnListener(markup);
        base.AddRrnListener(markup);
    }
    public override void RemoveRrnListener(MarkupElement2 markup)
    {
        // The closing call still goes to the placeholder before the saved target comes back.
        this.current.RemoveRrnListener(markup);
        // Pops the entry pushed by AddRrnListener; a nested Our pair has already popped its own
        // entry by now.
        this.current = this.targets.Pop();
        base.RemoveRrnListener(markup);
    }
    public override void AddKxxListener(TemplateElement template)
    {
        this.current.AddKxxListener(template);
        base.AddKxxListener(template);
    }
    public override void RemoveKxxListener(TemplateElement template)
    {
        this.current.RemoveKxxListener(template);
        base.RemoveKxxListener(template);
    }
    public override void ProcessBap(CharacterCell cell)
    {
        // Inside an Rrn pair this reaches the placeholder and inside an Our pair the recorder,
        // never the saved target directly.
        this.current.ProcessBap(cell);
        base.ProcessBap(cell);
    }
    public override void ProcessKwl(ChildBuilder builder)
    {
        this.current.ProcessKwl(builder);
        base.ProcessKwl(builder);
    }
    public override void AddObcListener(ExternalGraphic graphic)
    {
        this.current.AddObcListener(graphic);
        base.AddObcListener(graphic);
    }
    public override void RemoveObcListener(ExternalGraphic graphic)
    {
        this.current.RemoveObcListener(graphic);
        base.RemoveObcListener(graphic);
    }
}
