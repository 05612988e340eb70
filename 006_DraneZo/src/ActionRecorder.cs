/// <summary>
/// Stands in for a render host by recording calls instead of carrying them out. Each listener add
/// or remove override, and each of ProcessAox, ProcessBap and ProcessKwl, appends a small action
/// object holding the call's argument to the shared actions list. Replay later walks that list in
/// insertion order and makes the same call, with the same argument, on whatever RenderHostBase it
/// is given, so a sequence captured once can be applied to a host. Each nested class wraps exactly
/// one host method and one argument type, and its name does not tell whether it adds or removes;
/// only the host method it calls shows that. The list is never cleared here, so repeated Replay
/// calls reapply everything, and calls recorded after a replay are appended behind the earlier
/// ones.
/// </summary>
internal sealed class ActionRecorder : RenderHostBase
{
    /// <summary>
    /// Ordered log of recorded calls, one entry per call in the order the overrides ran. Duplicates
    /// are kept: calling AddObqListener twice with the same box stores two DeferredEventNode
    /// entries, and Replay then makes two AddObqListener calls. Nothing in this class removes
    /// entries, so the list grows with every recorded call for the recorder's whole life.
    /// </summary>
    private System.Collections.Generic.List<IDeferredAction> actions = new System.Collections.Generic.List<IDeferredAction>();

    /// <summary>
    /// Applies the recorded calls to host, first recorded first; an empty log makes this a no-op.
    /// The log is left intact, so calling Replay twice on one host repeats every call: with an add
    /// then a remove recorded, a second replay adds and removes again. If an action throws, earlier
    /// actions have already reached the host and later ones are skipped.
    /// </summary>
    public void Replay(RenderHostBase host)
    {
        // Because this is a foreach over a List, the list must not change during the loop. If the
        // host, while handling a call, records into this same recorder (for example when host is
        // this recorder itself), the List enumerator throws InvalidOperationException on its next
        // step.
        foreach (IDeferredAction item in actions)
        {
            // A null host is not checked here; it is passed straight to the entry's Invoke, which
            // dereferences it to make the call.
            item.Invoke(host);
        }
    }

    /// <summary>
    /// Listener overrides record rather than act: nothing reaches any host until Replay. The
    /// element argument is stored exactly as given, null included, for the wrapper to hand on
    /// later.
    /// </summary>
    public override void AddIswListener(BlockArea element)
    {
        actions.Add(new DeferredClassNode(element));
    }

    /// <summary>
    /// A remove is recorded as its own entry and does not cancel an earlier recorded add. Recording
    /// AddIswListener(a) then RemoveIswListener(a) leaves two entries, replayed as an add followed
    /// by a remove.
    /// </summary>
    public override void RemoveIswListener(BlockArea element)
    {
        actions.Add(new DeferredClassNodeAlt(element));
    }

    public override void AddVboListener(DocumentMarker element)
    {
        actions.Add(new DeferredMethodNode(element));
    }

    public override void RemoveVboListener(DocumentMarker element)
    {
        actions.Add(new DeferredMethodNodeAlt(element));
    }

    /// <summary>
    /// Pairing is not uniform across the overrides. Here the add records DeferredFieldNodeAlt and
    /// the remove records DeferredFieldNode, the reverse of the Isw pair above. Each wrapper still
    /// calls the host method with the same name as the override that created it, so replay order
    /// and meaning stay correct.
    /// </summary>
    public override void AddTciListener(TemplateElement2 element)
    {
        actions.Add(new DeferredFieldNodeAlt(element));
    }

    public override void RemoveTciListener(TemplateElement2 element)
    {
        actions.Add(new DeferredFieldNode(element));
    }

    public override void AddObqListener(ComputedStyleBox element)
    {
        actions.Add(new DeferredEventNode(element));
    }

    public override void RemoveObqListener(ComputedStyleBox element)
    {
        actions.Add(new DeferredEventNodeAlt(element));
    }

    public override void AddOgrListener(BoxModel element)
    {
        actions.Add(new DeferredPropertyNode(element));
    }

    public override void RemoveOgrListener(BoxModel element)
    {
        actions.Add(new DeferredPropertyNodeAlt(element));
    }

    public override void AddSvvListener(ShapeLayer3 element)
    {
        actions.Add(new DeferredEnumNode(element));
    }

    public override void RemoveSvvListener(ShapeLayer3 element)
    {
        actions.Add(new DeferredEnumNodeAlt(element));
    }

    /// <summary>
    /// Same reversed pairing as the Tci pair: AddLncListener stores DeferredInterfaceNodeAlt, whose
    /// Invoke calls host.AddLncListener.
    /// </summary>
    public override void AddLncListener(AssignNode element)
    {
        actions.Add(new DeferredInterfaceNodeAlt(element));
    }

    public override void RemoveLncListener(AssignNode element)
    {
        actions.Add(new DeferredInterfaceNode(element));
    }

    public override void AddFfkListener(ContainerNode3 element)
    {
        actions.Add(new DeferredDelegateNode(element));
    }

    public override void RemoveFfkListener(ContainerNode3 element)
    {
        actions.Add(new DeferredDelegateNodeAlt(element));
    }

    public override void AddHgpListener(RegisteredComponent element)
    {
        actions.Add(new DeferredConstructorNode(element));
    }

    public override void RemoveHgpListener(RegisteredComponent element)
    {
        actions.Add(new DeferredConstructorNodeAlt(element));
    }

    public override void AddOurListener(BridgeNode element)
    {
        actions.Add(new DeferredNamespaceNode(element));
    }

    public override void RemoveOurListener(BridgeNode element)
    {
        actions.Add(new DeferredNamespaceNodeAlt(element));
    }

    public override void AddOrcListener(ScopedElement element)
    {
        actions.Add(new DeferredTypeParamNode(element));
    }

    public override void RemoveOrcListener(ScopedElement element)
    {
        actions.Add(new DeferredTypeParamNodeAlt(element));
    }

    public override void AddDwhListener(ProfileComponent element)
    {
        actions.Add(new DeferredParameterNode(element));
    }

    public override void RemoveDwhListener(ProfileComponent element)
    {
        actions.Add(new DeferredParameterNodeAlt(element));
    }

    public override void AddHuhListener(ImageXObjectInfo element)
    {
        actions.Add(new DeferredLocalNode(element));
    }

    public override void RemoveHuhListener(ImageXObjectInfo element)
    {
        actions.Add(new DeferredLocalNodeAlt(element));
    }

    /// <summary>
    /// Usual pairing: the add records the plain-named wrapper and the remove records its Alt
    /// counterpart, each forwarding the BlockLayoutRenderer unchanged.
    /// </summary>
    public override void AddBnwListener(BlockLayoutRenderer element)
    {
        actions.Add(new DeferredStatementNode(element));
    }

    public override void RemoveBnwListener(BlockLayoutRenderer element)
    {
        actions.Add(new DeferredStatementNodeAlt(element));
    }

    public override void AddAbkjListener(FlowLayoutBlock element)
    {
        actions.Add(new DeferredExpressionNode(element));
    }

    public override void RemoveAbkjListener(FlowLayoutBlock element)
    {
        actions.Add(new DeferredExpressionNodeAlt(element));
    }

    public override void AddRljListener(TrackedElement element)
    {
        actions.Add(new DeferredAttributeNode(element));
    }

    public override void RemoveRljListener(TrackedElement element)
    {
        actions.Add(new DeferredAttributeNodeAlt(element));
    }

    public override void AddTgbListener(AttachableItem element)
    {
        actions.Add(new DeferredArgumentNode(element));
    }

    public override void RemoveTgbListener(AttachableItem element)
    {
        actions.Add(new DeferredArgumentNodeAlt(element));
    }

    /// <summary>
    /// Zpg calls follow the usual pairing; the LinkProperties argument is held until Replay passes
    /// it to AddZpgListener or RemoveZpgListener.
    /// </summary>
    public override void AddZpgListener(LinkProperties element)
    {
        actions.Add(new DeferredReturnNode(element));
    }

    public override void RemoveZpgListener(LinkProperties element)
    {
        actions.Add(new DeferredReturnNodeAlt(element));
    }

    /// <summary>
    /// ProcessAox has no add or remove partner. It is recorded as a single DeferredLiteralNode that
    /// calls host.ProcessAox with the same SourceFileInfo during replay, in its place among the
    /// listener calls.
    /// </summary>
    public override void ProcessAox(SourceFileInfo element)
    {
        actions.Add(new DeferredLiteralNode(element));
    }

    public override void AddAayiListener(LocatedElement element)
    {
        actions.Add(new DeferredOperatorNode(element));
    }

    public override void RemoveAayiListener(LocatedElement element)
    {
        actions.Add(new DeferredOperatorNodeAlt(element));
    }

    /// <summary>
    /// Reversed pairing again: AddMcnListener records DeferredIndexerNodeAlt and RemoveMcnListener
    /// records DeferredIndexerNode. The host method invoked, not the class name, decides the
    /// effect.
    /// </summary>
    public override void AddMcnListener(RequestRouter element)
    {
        actions.Add(new DeferredIndexerNodeAlt(element));
    }

    public override void RemoveMcnListener(RequestRouter element)
    {
        actions.Add(new DeferredIndexerNode(element));
    }

    public override void AddBhcListener(AnnotationHandler element)
    {
        actions.Add(new DeferredBlockNode(element));
    }

    public override void RemoveBhcListener(AnnotationHandler element)
    {
        actions.Add(new DeferredBlockNodeAlt(element));
    }

    public override void AddRrnListener(MarkupElement2 element)
    {
        actions.Add(new DeferredLabelNode(element));
    }

    public override void RemoveRrnListener(MarkupElement2 element)
    {
        actions.Add(new DeferredLabelNodeAlt(element));
    }

    public override void AddKxxListener(TemplateElement element)
    {
        actions.Add(new DeferredCastNode(element));
    }

    public override void RemoveKxxListener(TemplateElement element)
    {
        actions.Add(new DeferredCastNodeAlt(element));
    }

    /// <summary>
    /// ProcessBap and ProcessKwl, like ProcessAox, are one-off calls kept in sequence with the
    /// listener changes. A Process call recorded between an add and a remove is replayed between
    /// them too.
    /// </summary>
    public override void ProcessBap(CharacterCell element)
    {
        actions.Add(new DeferredBreakNode(element));
    }

    public override void ProcessKwl(ChildBuilder element)
    {
        actions.Add(new DeferredGotoNode(element));
    }

    /// <summary>
    /// Contract shared by every log entry: one deferred call that needs only the target host at
    /// replay time, since the argument was captured when the entry was made.
    /// </summary>
    private interface IDeferredAction
    {
        void Invoke(RenderHostBase host);
    }

    /// <summary>
    /// Each wrapper below captures one element in a field set only by its constructor and forwards
    /// it to one RenderHostBase method. Invoke is implemented explicitly, so it can be called only
    /// through IDeferredAction, which is how Replay reaches it.
    /// </summary>
    private sealed class DeferredEventNode : IDeferredAction
    {
        private ComputedStyleBox target;
        public DeferredEventNode(ComputedStyleBox element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddObqListener(target);
        }
    }

    /// <summary>
    /// Despite having no Alt suffix, this wrapper performs the removal for the Mcn pair;
    /// RemoveMcnListener is what creates it.
    /// </summary>
    private sealed class DeferredIndexerNode : IDeferredAction
    {
        private RequestRouter target;
        public DeferredIndexerNode(RequestRouter element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveMcnListener(target);
        }
    }

    private sealed class DeferredInterfaceNode : IDeferredAction
    {
        private AssignNode target;
        public DeferredInterfaceNode(AssignNode element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveLncListener(target);
        }
    }

    /// <summary>
    /// Created by AddMcnListener; it makes the add side of the Mcn pair happen on replay.
    /// </summary>
    private sealed class DeferredIndexerNodeAlt : IDeferredAction
    {
        private RequestRouter target;
        public DeferredIndexerNodeAlt(RequestRouter element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddMcnListener(target);
        }
    }

    private sealed class DeferredMethodNodeAlt : IDeferredAction
    {
        private DocumentMarker target;
        public DeferredMethodNodeAlt(DocumentMarker element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveVboListener(target);
        }
    }

    private sealed class DeferredEventNodeAlt : IDeferredAction
    {
        private ComputedStyleBox target;
        public DeferredEventNodeAlt(ComputedStyleBox element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveObqListener(target);
        }
    }

    /// <summary>
    /// Created by RemoveTgbListener; the Tgb pair uses the usual naming, with this Alt class
    /// removing and DeferredArgumentNode adding.
    /// </summary>
    private sealed class DeferredArgumentNodeAlt : IDeferredAction
    {
        private AttachableItem target;
        public DeferredArgumentNodeAlt(AttachableItem element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveTgbListener(target);
        }
    }

    /// <summary>
    /// Created by AddTgbListener; it replays the add with the AttachableItem captured at recording
    /// time.
    /// </summary>
    private sealed class DeferredArgumentNode : IDeferredAction
    {
        private AttachableItem target;
        public DeferredArgumentNode(AttachableItem element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddTgbListener(target);
        }
    }

    private sealed class DeferredCastNode : IDeferredAction
    {
        private TemplateElement target;
        public DeferredCastNode(TemplateElement element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddKxxListener(target);
        }
    }

    private sealed class DeferredConstructorNodeAlt : IDeferredAction
    {
        private RegisteredComponent target;
        public DeferredConstructorNodeAlt(RegisteredComponent element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveHgpListener(target);
        }
    }

    private sealed class DeferredExpressionNodeAlt : IDeferredAction
    {
        private FlowLayoutBlock target;
        public DeferredExpressionNodeAlt(FlowLayoutBlock element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveAbkjListener(target);
        }
    }

    private sealed class DeferredExpressionNode : IDeferredAction
    {
        private FlowLayoutBlock target;
        public DeferredExpressionNode(FlowLayoutBlock element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddAbkjListener(target);
        }
    }

    private sealed class DeferredDelegateNode : IDeferredAction
    {
        private ContainerNode3 target;
        public DeferredDelegateNode(ContainerNode3 element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddFfkListener(target);
        }
    }

    private sealed class DeferredParameterNode : IDeferredAction
    {
        private ProfileComponent target;
        public DeferredParameterNode(ProfileComponent element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddDwhListener(target);
        }
    }

    /// <summary>
    /// The only entry kind created by ProcessAox; it calls a Process method rather than a listener
    /// method.
    /// </summary>
    private sealed class DeferredLiteralNode : IDeferredAction
    {
        private SourceFileInfo target;
        public DeferredLiteralNode(SourceFileInfo element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.ProcessAox(target);
        }
    }

    /// <summary>
    /// Created by AddTciListener, not by the remove, even though most other pairs use the Alt
    /// suffix for the removal side.
    /// </summary>
    private sealed class DeferredFieldNodeAlt : IDeferredAction
    {
        private TemplateElement2 target;
        public DeferredFieldNodeAlt(TemplateElement2 element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddTciListener(target);
        }
    }

    private sealed class DeferredEnumNodeAlt : IDeferredAction
    {
        private ShapeLayer3 target;
        public DeferredEnumNodeAlt(ShapeLayer3 element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveSvvListener(target);
        }
    }

    private sealed class DeferredReturnNodeAlt : IDeferredAction
    {
        private LinkProperties target;
        public DeferredReturnNodeAlt(LinkProperties element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveZpgListener(target);
        }
    }

    /// <summary>
    /// Wraps ProcessKwl; one entry per recorded call, with no partner entry that undoes it.
    /// </summary>
    private sealed class DeferredGotoNode : IDeferredAction
    {
        private ChildBuilder target;
        public DeferredGotoNode(ChildBuilder element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.ProcessKwl(target);
        }
    }

    /// <summary>
    /// Wraps ProcessBap and is replayed at the position where it was recorded relative to the
    /// listener changes.
    /// </summary>
    private sealed class DeferredBreakNode : IDeferredAction
    {
        private CharacterCell target;
        public DeferredBreakNode(CharacterCell element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.ProcessBap(target);
        }
    }

    /// <summary>
    /// Created by AddLncListener. The Alt suffix here marks the add side of the Lnc pair, while
    /// DeferredInterfaceNode handles removal.
    /// </summary>
    private sealed class DeferredInterfaceNodeAlt : IDeferredAction
    {
        private AssignNode target;
        public DeferredInterfaceNodeAlt(AssignNode element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddLncListener(target);
        }
    }

    private sealed class DeferredLabelNodeAlt : IDeferredAction
    {
        private MarkupElement2 target;
        public DeferredLabelNodeAlt(MarkupElement2 element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveRrnListener(target);
        }
    }

    private sealed class DeferredBlockNode : IDeferredAction
    {
        private AnnotationHandler target;
        public DeferredBlockNode(AnnotationHandler element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddBhcListener(target);
        }
    }

    private sealed class DeferredLocalNode : IDeferredAction
    {
        private ImageXObjectInfo target;
        public DeferredLocalNode(ImageXObjectInfo element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddHuhListener(target);
        }
    }

    private sealed class DeferredLocalNodeAlt : IDeferredAction
    {
        private ImageXObjectInfo target;
        public DeferredLocalNodeAlt(ImageXObjectInfo element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveHuhListener(target);
        }
    }

    /// <summary>
    /// Created by RemoveTciListener; it pairs with DeferredFieldNodeAlt, which handles the add.
    /// </summary>
    private sealed class DeferredFieldNode : IDeferredAction
    {
        private TemplateElement2 target;
        public DeferredFieldNode(TemplateElement2 element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveTciListener(target);
        }
    }

    private sealed class DeferredOperatorNode : IDeferredAction
    {
        private LocatedElement target;
        public DeferredOperatorNode(LocatedElement element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddAayiListener(target);
        }
    }

    private sealed class DeferredCastNodeAlt : IDeferredAction
    {
        private TemplateElement target;
        public DeferredCastNodeAlt(TemplateElement element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveKxxListener(target);
        }
    }

    private sealed class DeferredTypeParamNodeAlt : IDeferredAction
    {
        private ScopedElement target;
        public DeferredTypeParamNodeAlt(ScopedElement element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveOrcListener(target);
        }
    }

    private sealed class DeferredBlockNodeAlt : IDeferredAction
    {
        private AnnotationHandler target;
        public DeferredBlockNodeAlt(AnnotationHandler element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveBhcListener(target);
        }
    }

    /// <summary>
    /// Created by AddVboListener; the DocumentMarker reaches the host only when Replay gets to this
    /// entry.
    /// </summary>
    private sealed class DeferredMethodNode : IDeferredAction
    {
        private DocumentMarker target;
        public DeferredMethodNode(DocumentMarker element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddVboListener(target);
        }
    }

    private sealed class DeferredPropertyNodeAlt : IDeferredAction
    {
        private BoxModel target;
        public DeferredPropertyNodeAlt(BoxModel element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveOgrListener(target);
        }
    }

    /// <summary>
    /// Created by RemoveIswListener. Entries are never matched against each other, so this removal
    /// is replayed even if no add for the same element was recorded.
    /// </summary>
    private sealed class DeferredClassNodeAlt : IDeferredAction
    {
        private BlockArea target;
        public DeferredClassNodeAlt(BlockArea element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveIswListener(target);
        }
    }

    private sealed class DeferredDelegateNodeAlt : IDeferredAction
    {
        private ContainerNode3 target;
        public DeferredDelegateNodeAlt(ContainerNode3 element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveFfkListener(target);
        }
    }

    private sealed class DeferredAttributeNodeAlt : IDeferredAction
    {
        private TrackedElement target;
        public DeferredAttributeNodeAlt(TrackedElement element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveRljListener(target);
        }
    }

    private sealed class DeferredPropertyNode : IDeferredAction
    {
        private BoxModel target;
        public DeferredPropertyNode(BoxModel element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddOgrListener(target);
        }
    }

    private sealed class DeferredNamespaceNode : IDeferredAction
    {
        private BridgeNode target;
        public DeferredNamespaceNode(BridgeNode element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddOurListener(target);
        }
    }

    private sealed class DeferredStatementNode : IDeferredAction
    {
        private BlockLayoutRenderer target;
        public DeferredStatementNode(BlockLayoutRenderer element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddBnwListener(target);
        }
    }

    private sealed class DeferredStatementNodeAlt : IDeferredAction
    {
        private BlockLayoutRenderer target;
        public DeferredStatementNodeAlt(BlockLayoutRenderer element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveBnwListener(target);
        }
    }

    private sealed class DeferredConstructorNode : IDeferredAction
    {
        private RegisteredComponent target;
        public DeferredConstructorNode(RegisteredComponent element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddHgpListener(target);
        }
    }

    private sealed class DeferredOperatorNodeAlt : IDeferredAction
    {
        private LocatedElement target;
        public DeferredOperatorNodeAlt(LocatedElement element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveAayiListener(target);
        }
    }

    private sealed class DeferredParameterNodeAlt : IDeferredAction
    {
        private ProfileComponent target;
        public DeferredParameterNodeAlt(ProfileComponent element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveDwhListener(target);
        }
    }

    /// <summary>
    /// Created by AddIswListener; the host receives the BlockArea only when Replay reaches this
    /// entry, not when it was recorded.
    /// </summary>
    private sealed class DeferredClassNode : IDeferredAction
    {
        private BlockArea target;
        public DeferredClassNode(BlockArea element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddIswListener(target);
        }
    }

    private sealed class DeferredAttributeNode : IDeferredAction
    {
        private TrackedElement target;
        public DeferredAttributeNode(TrackedElement element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddRljListener(target);
        }
    }

    /// <summary>
    /// Created by AddZpgListener; its removal partner is DeferredReturnNodeAlt.
    /// </summary>
    private sealed class DeferredReturnNode : IDeferredAction
    {
        private LinkProperties target;
        public DeferredReturnNode(LinkProperties element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddZpgListener(target);
        }
    }

    private sealed class DeferredLabelNode : IDeferredAction
    {
        private MarkupElement2 target;
        public DeferredLabelNode(MarkupElement2 element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddRrnListener(target);
        }
    }

    private sealed class DeferredNamespaceNodeAlt : IDeferredAction
    {
        private BridgeNode target;
        public DeferredNamespaceNodeAlt(BridgeNode element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.RemoveOurListener(target);
        }
    }

    private sealed class DeferredEnumNode : IDeferredAction
    {
        private ShapeLayer3 target;
        public DeferredEnumNode(ShapeLayer3 element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddSvvListener(target);
        }
    }

    /// <summary>
    /// Created by AddOrcListener; its partner DeferredTypeParamNodeAlt performs RemoveOrcListener
    /// on replay.
    /// </summary>
    private sealed class DeferredTypeParamNode : IDeferredAction
    {
        private ScopedElement target;
        public DeferredTypeParamNode(ScopedElement element) { target = element; }
        void IDeferredAction.Invoke(RenderHostBase host)
        {
            host.AddOrcListener(target);
        }
    }
}
