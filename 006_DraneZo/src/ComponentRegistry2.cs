/*
 * Registers renderables on a composite dispatcher and lazily builds one cached component per
 * requested type, creating an exact-type match from a fixed table. Its nested interceptor backs
 * proxies: each proxied call becomes a QualifiedReference that the registry dispatches, and the
 * call throws if dispatch leaves a particular scope on it. GridLinker links successive batches of
 * channels to containers: AddRule picks and initializes a strategy, ApplyRules feeds batches to
 * it, Clear runs its Finish and Validate its Reset, with all strategies sharing the linker's
 * channel and value lists. Beside these sit a line style with value equality, a type binder that
 * sets text metrics, an annotation context holder, an exception carrying an Operand, and static
 * glyph-sequence matchers that read forward or backward.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal class ComponentRegistry2 : ServiceProvider
{
    /// <summary>
    /// Subscribe and Unsubscribe add and remove renderables here, IsActive reports whether any
    /// remain, and Dispatch renders a reference through it.
    /// </summary>
    public CompositeNode Dispatcher = new CompositeNode();

    /// <summary>
    /// Cache filled only by GetComponent, so each type gets at most one instance per registry.
    /// </summary>
    private Dictionary<Type, Component2> components = new Dictionary<Type, Component2>();

    public ComponentRegistry2()
    {
    }

    /// <summary>
    /// Static, so shared by every registry instance; RegisterResolver only appends, and duplicates
    /// are kept.
    /// </summary>
    private static List<EntryRegistry> resolvers = new List<EntryRegistry>();

    public void Subscribe(IRenderable2 renderable)
    {
        Dispatcher.Add(renderable);
    }

    public void Unsubscribe(IRenderable2 renderable)
    {
        Dispatcher.Remove(renderable);
    }

    public bool IsActive()
    {
        return Dispatcher.HasChildren();
    }

    /// <summary>
    /// Virtual, so a subclass can change how calls arriving from InvocationInterceptor are
    /// delivered.
    /// </summary>
    public virtual void Dispatch(QualifiedReference reference)
    {
        Dispatcher.Render(reference);
    }

    public static void RegisterResolver(EntryRegistry resolver)
    {
        resolvers.Add(resolver);
    }

    /// <summary>
    /// The base returns null, so the LogAdapter built for IEventDispatcher2 receives null unless a
    /// subclass overrides this. It is called on every cache miss, including for types that ignore
    /// the result.
    /// </summary>
    protected virtual ITextSetter CreateFactory()
    {
        return null;
    }

    /// <summary>
    /// Rejects types not assignable to Component2 with an ArgumentException that ends with the
    /// type's full name. The first request for a valid type builds and caches it; later requests
    /// return the same instance.
    /// </summary>
    public Component2 GetComponent(Type type)
    {
        if(!typeof(Component2).IsAssignableFrom(type)) {
            throw new ArgumentException(StringDecoder2.GetString(1579528457) + type.FullName);
        }
        Component2 component;
        if(!components.TryGetValue(type,out component)) {
            component = CreateComponent(type,CreateFactory());
            components.Add(type,component);
        }
        return component;
    }

    /// <summary>
    /// Compares with ==, so only the exact listed types match; a subtype of a listed type, or any
    /// other type, ends in a plain Exception.
    /// </summary>
    protected Component2 CreateComponent(Type type,ITextSetter textSetter)
    {
        if(type == typeof(ResolutionReporter))
        {
            return new NullEventSink();
        }
        if(type == typeof(ILogSink2))
        {
            return new DiagnosticLogSink();
        }
        if(type == typeof(IEventDispatcher2))
        {
            return new LogAdapter(textSetter);
        }
        if(type == typeof(IEventLogger))
        {
            return new NullEventSink2();
        }
        if(type == typeof(abmp))
        {
            return new NoOpLogger();
        }
        throw new Exception(StringDecoder2.GetString(1579528646));
    }

    internal sealed class InvocationInterceptor : IMethodInvoker
    {
        private ListNode node;
        private ComponentRegistry2 registry;
        private InvocationInterceptor(ListNode node,ComponentRegistry2 registry)
        {
            this.node = node;
            this.registry = registry;
        }

        /// <summary>
        /// Each proxy gets its own interceptor bound to the given node and registry; the
        /// ProxyFactory comes from its shared GetInstance.
        /// </summary>
        public static object CreateProxy(Type type, ListNode node, ComponentRegistry2 registry)
        {
            ProxyFactory factory = ProxyFactory.GetInstance();
            InvocationInterceptor interceptor = new InvocationInterceptor(node,registry);
            object proxy = factory.CreateProxy(interceptor,type);
            return proxy;
        }

        /// <summary>
        /// Resolves the method by name on the node, then builds named arguments. args[0] becomes
        /// the reference's first constructor argument and the rest are matched by position to the
        /// descriptor's entries. For example, entries "a" and "b" with args [x, 1, 2] give {a: 1,
        /// b: 2}. Fewer args than entries plus one raises an index error, and duplicate entry names
        /// make Dictionary.Add throw. The method always returns null, whatever its declared return
        /// type.
        /// </summary>
        public object Invoke(object target, MethodInfo method, object[] args)
        {
            string methodName = method.Name;
            ElementDescriptor3 descriptor = node.afjs(methodName);
            // Built before the null check so the failure message can include the qualified name.
            string qualifiedName = node.afjp() + StringDecoder2.GetString(1580704052) + methodName;
            if(descriptor == null) {
                throw new InvalidOperationException(StringDecoder2.GetString(1579529876) + qualifiedName);
            }
            Dictionary<string,object> arguments = new Dictionary<string,object>();
            int argIndex = 1;
            ICursor2<ElementDescriptor3.ElementEntry> entries = new ListCursor3<ElementDescriptor3.ElementEntry>(descriptor.GetEntries());
            QualifiedReference call;
            while(entries.MoveNext())
            {
                ElementDescriptor3.ElementEntry entry = entries.Next();
                arguments.Add(entry.GetEntryName(),args[argIndex]);
                argIndex++;
            }
            call = new QualifiedReference(args[0],qualifiedName,descriptor.GetTypeInfo(),arguments);
            registry.Dispatch(call);
            // Compared by reference: a handler that sets this exact scope object during Dispatch
            // turns the call into an Exception carrying the descriptor's description.
            if(ReferenceEquals(call.GetScope(),Tag2.ftyz)) {
                throw new Exception(descriptor.GetDescription());
            }
            return null;
        }
    }
}

[Serializable]
internal sealed class ErrorInfoException : Exception
{
    /// <summary>
    /// Not passed to the base Exception, so the exception's message is not set from it;
    /// SetErrorInfo can replace it after construction.
    /// </summary>
    private Operand errorInfo;
    public ErrorInfoException(Operand errorInfo)
    {
        SetErrorInfo(errorInfo);
    }

    public Operand GetErrorInfo()
    {
        return errorInfo;
    }

    public void SetErrorInfo(Operand errorInfo)
    {
        this.errorInfo = errorInfo;
    }
}
internal static class StyleSets
{
    internal static class StyleSetDefaults
    {
        /// <summary>
        /// readonly fixes only the array references; callers can still overwrite elements.
        /// </summary>
        public static readonly NullableText[] PrimaryStyles;

        public static readonly NullableText[] SecondaryStyles;

        /// <summary>
        /// Runs once, before first access, and fills both arrays from Config2.ActionKeys values.
        /// </summary>
        static StyleSetDefaults()
        {
            NullableText[] primary = new NullableText[]{Config2.ActionKeys.ActionKey013,Config2.ActionKeys.ActionKey014,Config2.ActionKeys.aixs,Config2.ActionKeys.aixt,Config2.ActionKeys.ActionKey017,Config2.ActionKeys.ActionKey018};
            PrimaryStyles = primary;
            NullableText[] secondary = new NullableText[]{Config2.ActionKeys.aixe,Config2.ActionKeys.ActionKey080,Config2.ActionKeys.ActionKey107};
            SecondaryStyles = secondary;
        }
    }
}
internal sealed partial class GridLinker : IRuleCollection
{
    private AssignNode node;
    private PriorityStrategy priority;
    /// <summary>
    /// Batch from the latest Apply by the forward or initial strategy. The next batch links to it,
    /// and Finish and Reset act on it.
    /// </summary>
    private List<ChannelBase2> lastChannels;
    /// <summary>
    /// Stays true until ApplyFlags runs once, so only the linker's very first forward batch gets
    /// flags instead of being linked to a predecessor.
    /// </summary>
    private bool isFirst;
    /// <summary>
    /// The first and the latest batch seen by a secondary strategy; both persist across strategy
    /// instances because they live on the linker.
    /// </summary>
    private List<ChannelBase2> firstSecondaryChannels;
    private List<ChannelBase2> lastSecondaryChannels;
    /// <summary>
    /// Null until AddRule, so ApplyRules or Clear before any AddRule throws NullReferenceException.
    /// </summary>
    private GridLinker.LinkStrategy activeStrategy;
    /// <summary>
    /// Created once and reused, so its per-instance first-apply flag fires only once per linker;
    /// secondaryStrategy, by contrast, is recreated for each BridgeNode target.
    /// </summary>
    private GridLinker.LinkStrategy forwardStrategy;
    private GridLinker.LinkStrategy secondaryStrategy;
    /// <summary>
    /// Snapshots of each container's aidk and aidl, in container order; the start and end rect
    /// passes index them up to dlxh().
    /// </summary>
    private List<ValueTriple> startValues;
    private List<ValueTriple> endValues;
    /// <summary>
    /// Set by InitialStrategy.Finish; Validate copies Primary into Secondary on these channels'
    /// secondaryStream.
    /// </summary>
    private List<ChannelBase2> initialChannels;
    /// <summary>
    /// Visits containers by index, stepping by each one's GetMinArity(). For example, with dlxh()
    /// of 5 and arities 2 and 3, indices 0 and 2 are visited. The do-while runs the body once even
    /// when dlxh() is 0, and it only advances if arities are positive.
    /// </summary>
    internal GridLinker(AssignNode node)
    {
        forwardStrategy = new GridLinker.ForwardStrategy(this);
        this.node = node;
        priority = PriorityStrategy.ForFlag(node.dlxu());
        isFirst = true;
        int index = 0;
        do
        {
            ContainerNode3 container = node.dlxg(index);
            // Merges the node's aidk and aidl into each visited container, then copies Tertiary
            // into Secondary on both.
            container.aidk.MergeAssign(node.aidk,true,false,true);
            container.aidk.Secondary = container.aidk.Tertiary;
            container.aidl.MergeAssign(node.aidl,true,false,true);
            container.aidl.Secondary = container.aidl.Tertiary;
            index += container.GetMinArity();
        } while(index < node.dlxh());
    }

    public void ApplyRules(List<ChannelBase2> channels, SheetBase sheet)
    {
        activeStrategy.Apply(channels,sheet);
    }

    /// <summary>
    /// A RegisteredComponent gets a new InitialStrategy without taking snapshots. A BridgeNode
    /// snapshots start values and gets a new SecondaryStrategy. Any other target snapshots start
    /// and end values and reuses forwardStrategy. The chosen strategy is then initialized with the
    /// target.
    /// </summary>
    public void AddRule(LinkTarget target)
    {
        if((object)target is RegisteredComponent)
        {
            activeStrategy = new GridLinker.InitialStrategy(this);
        }
        else
        {
            // An existing list, including one rebuilt by InitialStrategy.Finish, is kept unless
            // dlxl() asks for a fresh snapshot.
            if(startValues == null || node.dlxl())
            {
                startValues = new List<ValueTriple>(node.dlxh());
                ICursor2<ContainerNode3> containers = new ListCursor3<ContainerNode3>(node.dlxf());
                while(containers.MoveNext())
                {
                    ValueTriple value = containers.Next().aidk;
                    startValues.Add(value);
                }
            }
            if((object)target is BridgeNode)
            {
                secondaryStrategy = new GridLinker.SecondaryStrategy(this);
                activeStrategy = secondaryStrategy;
            }
            else
            {
                // Likewise, an end list rebuilt by SecondaryStrategy.Finish survives unless dlxm()
                // is true.
                if(endValues == null || node.dlxm())
                {
                    endValues = new List<ValueTriple>(node.dlxh());
                    ICursor2<ContainerNode3> containers = new ListCursor3<ContainerNode3>(node.dlxf());
                    while(containers.MoveNext())
                    {
                        ValueTriple value = containers.Next().aidl;
                        endValues.Add(value);
                    }
                }
                activeStrategy = forwardStrategy;
            }
        }
        activeStrategy.Initialize(target);
    }

    public void Clear()
    {
        activeStrategy.Finish();
    }

    /// <summary>
    /// Resets and drops the active strategy. InitialStrategy.Reset throws, so calling this while
    /// that strategy is active throws. initialChannels and lastSecondaryChannels are not cleared,
    /// so every later call normalizes them again.
    /// </summary>
    public void Validate()
    {
        if(activeStrategy != null)
        {
            activeStrategy.Reset();
        }
        activeStrategy = null;
        if(initialChannels != null)
        {
            foreach(ChannelBase2 channel in initialChannels)
            {
                channel.secondaryStream.Secondary = channel.secondaryStream.Primary;
            }
        }
        if(lastSecondaryChannels != null)
        {
            foreach(ChannelBase2 channel in lastSecondaryChannels)
            {
                channel.secondaryStream.Secondary = channel.secondaryStream.Primary;
            }
        }
    }

    private sealed class ForwardStrategy : GridLinker.LinkStrategy
    {
        private bool isFirstApply;
        public ForwardStrategy(GridLinker owner) : base(owner)
        {
            isFirstApply = true;
        }

        /// <summary>
        /// After base linking inside the batch, the linker's first batch gets flags, and later
        /// batches are synced to the previous batch and given start values. Every batch gets end
        /// values and becomes lastChannels.
        /// </summary>
        internal override void Apply(List<ChannelBase2> channels, SheetBase sheet)
        {
            base.Apply(channels,sheet);
            if(owner.isFirst)
            {
                ApplyFlags(channels,true,true,true);
            }
            else
            {
                // Needs a previous batch with an entry at every index where the current batch has
                // a level-0 channel.
                LinkPrevious(owner.lastChannels,channels);
                ApplyStartRects(channels);
            }
            ApplyEndRects(channels);
            owner.lastChannels = channels;
            // Runs once per strategy instance, copying Primary into Secondary on each channel's
            // primaryStream.
            if(isFirstApply)
            {
                isFirstApply = false;
                foreach(ChannelBase2 channel in channels)
                {
                    channel.primaryStream.Secondary = channel.primaryStream.Primary;
                }
            }
        }

        /// <summary>
        /// With a secondary strategy present, its Reset does the source work. Otherwise the source
        /// containers go into slot 1 of lastChannels, which ApplySource skips when null.
        /// </summary>
        internal override void Reset()
        {
            if(owner.secondaryStrategy != null)
            {
                owner.secondaryStrategy.Reset();
            }
            else
            {
                ApplySource(owner.lastChannels,true,false,false);
            }
            if(owner == null || owner.lastChannels == null)
            {
                return;
            }
            foreach(ChannelBase2 channel in owner.lastChannels)
            {
                channel.secondaryStream.Secondary = channel.secondaryStream.Primary;
            }
        }
    }

    /// <summary>
    /// Base for the linker's strategies; keeps the current target, a dirty flag and the start and
    /// end tags that Apply uses.
    /// </summary>
    private abstract class LinkStrategy
    {
        protected LinkTarget target;
        protected bool isDirty;
        private FoTagDescriptor startTag;
        private FoTagDescriptor endTag;
        protected GridLinker owner;
        internal abstract void Reset();

        internal LinkStrategy(GridLinker owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Pairs channel i with container dlxg(i) in slot 0, then clears the owner's isFirst.
        /// </summary>
        internal void ApplyFlags(List<ChannelBase2> channels, bool first, bool second, bool third)
        {
            for(int index = 0; index < channels.Count; index++)
            {
                ContainerNode3 container = owner.node.dlxg(index);
                channels[index].Apply(0,container,first,second,third);
            }
            owner.isFirst = false;
        }

        /// <summary>
        /// Syncs only level-0 channels to the same index in the previous batch. For example,
        /// current levels 0, 1, 0 sync indices 0 and 2.
        /// </summary>
        internal void LinkPrevious(List<ChannelBase2> previous, List<ChannelBase2> current)
        {
            for(int index = 0; index < current.Count; index++)
            {
                ChannelBase2 channel = current[index];
                if(channel.GetLevelIndex() == 0)
                {
                    ChannelBase2 previousChannel = previous[index];
                    channel.SyncCursors(previousChannel,0);
                }
            }
        }

        /// <summary>
        /// Pushes the current target into slot 1 of every channel; a null list is a no-op.
        /// </summary>
        internal void ApplyTarget(List<ChannelBase2> channels, bool first, bool second, bool third)
        {
            if(channels == null)
            {
                return;
            }
            for(int index = 0; index < channels.Count; index++)
            {
                channels[index].Apply(1,target,first,second,third);
            }
        }

        internal void ApplySource(List<ChannelBase2> channels, bool first, bool second, bool third)
        {
            if(channels == null)
            {
                return;
            }
            for(int index = 0; index < channels.Count; index++)
            {
                ContainerNode3 container = owner.node.dlxg(index);
                channels[index].Apply(1,container,first,second,third);
            }
        }

        /// <summary>
        /// Bounded by dlxh() rather than channels.Count, so both the channels and startValues must
        /// hold at least dlxh() items. ApplyEndRects has the same bound for endValues.
        /// </summary>
        internal void ApplyStartRects(List<ChannelBase2> channels)
        {
            for(int index = 0; index < owner.node.dlxh(); index++)
            {
                ChannelBase2 channel = channels[index];
                ValueTriple value = owner.startValues[index];
                channel.ApplyStream(0,value,false,true,true);
            }
        }

        internal void ApplyEndRects(List<ChannelBase2> channels)
        {
            for(int index = 0; index < owner.node.dlxh(); index++)
            {
                ChannelBase2 channel = channels[index];
                ValueTriple value = owner.endValues[index];
                channel.ApplyStream(1,value,false,true,true);
            }
        }

        /// <summary>
        /// Marks the strategy dirty so the next Apply writes the target into slot 0 of every
        /// channel once. With a priority strategy, the tags combine the node's and target's values;
        /// without one, the target's own tags are used.
        /// </summary>
        internal void Initialize(LinkTarget target)
        {
            this.target = target;
            isDirty = true;
            if(owner.priority != null)
            {
                startTag = owner.priority.Combine(owner.node.aidm,this.target.aidm);
                endTag = owner.priority.Combine(owner.node.aidn,this.target.aidn);
                return;
            }
            startTag = this.target.aidm;
            endTag = this.target.aidn;
        }

        /// <summary>
        /// Walks channels and containers in step. The first channel opens slot 2 with its container
        /// and the start tag. For each neighbouring pair whose earlier channel reports IsLastTrack,
        /// the earlier channel closes slot 3, the later one opens slot 2, and their cursors sync.
        /// The last channel closes slot 3 with its container and the end tag. An empty batch cannot
        /// be chained.
        /// </summary>
        internal virtual void Apply(List<ChannelBase2> channels, SheetBase sheet)
        {
            ChannelBase2 previous;
            int index;
            ContainerNode3 previousContainer;
            FoTagDescriptor start = startTag;
            FoTagDescriptor end = endTag;
            ICursor2<ChannelBase2> channelCursor;
            ChannelBase2 current;
            bool atStart,atEnd;
            ICursor2<ContainerNode3> containerCursor;
            ContainerNode3 currentContainer;
            // Profile sheets set slot 0 flags only on level-0 channels and combine the profile's
            // tags into locals, leaving startTag and endTag unchanged for later calls.
            if((object)sheet is ProfileComponent profile)
            {
                foreach(ChannelBase2 channel in channels)
                {
                    atStart = channel.GetLevelIndex() == 0;
                    atEnd = channel.__neef7334bf0c187c427bbb1eb();
                    channel.Apply(0,profile,atStart,atStart,true);
                    channel.Apply(1,profile,atEnd,atEnd,true);
                }
                if(owner.priority != null)
                {
                    start = owner.priority.Combine(start,profile.aidm);
                    end = owner.priority.Combine(end,profile.aidn);
                }
            }
            if(isDirty)
            {
                for(index = 0; index < channels.Count; index++)
                {
                    channels[index].Apply(0,target,true,true,true);
                }
                isDirty = false;
            }
            channelCursor = new ListCursor3<ChannelBase2>(channels);
            previous = channelCursor.Next();
            containerCursor = new ListCursor3<ContainerNode3>(owner.node.dlxf());
            previousContainer = containerCursor.Next();
            previous.Apply(2,previousContainer);
            previous.Apply(2,start);
            while(channelCursor.MoveNext())
            {
                current = channelCursor.Next();
                currentContainer = containerCursor.Next();
                if(previous.IsLastTrack())
                {
                    previous.Apply(3,previousContainer);
                    current.Apply(2,currentContainer);
                    previous.SyncCursors(current,3);
                }
                previous = current;
                previousContainer = currentContainer;
            }
            previous.Apply(3,previousContainer);
            previous.Apply(3,end);
        }

        /// <summary>
        /// Writes the target into slot 1 of the last forward or initial batch.
        /// </summary>
        internal virtual void Finish()
        {
            ApplyTarget(owner.lastChannels,true,true,true);
        }
    }

    private sealed partial class InitialStrategy : GridLinker.LinkStrategy
    {
        /// <summary>
        /// With no earlier batch, sets Secondary and Tertiary on each channel's primaryStream value
        /// to its Primary before applying flags; otherwise it links to the earlier batch.
        /// </summary>
        internal override void Apply(List<ChannelBase2> channels, SheetBase sheet)
        {
            base.Apply(channels,sheet);
            if(owner.lastChannels != null)
            {
                LinkPrevious(owner.lastChannels,channels);
            }
            else
            {
                foreach(ChannelBase2 channel in channels)
                {
                    ValueTriple value = channel.primaryStream;
                    value.Secondary = value.Primary;
                    value.Tertiary = value.Primary;
                }
                ApplyFlags(channels,true,false,true);
            }
            owner.lastChannels = channels;
        }

        /// <summary>
        /// Rebuilds startValues from the last batch's secondaryStream values and records that batch
        /// for Validate. A later forward or bridge rule keeps this list unless dlxl() is true.
        /// </summary>
        internal override void Finish()
        {
            base.Finish();
            owner.startValues = new List<ValueTriple>(owner.node.dlxh());
            foreach(ChannelBase2 channel in owner.lastChannels)
            {
                ValueTriple value = channel.secondaryStream;
                value.Secondary = value.Primary;
                value.Tertiary = value.Primary;
                owner.startValues.Add(value);
            }
            owner.initialChannels = owner.lastChannels;
        }

        internal override void Reset()
        {
            throw new InvalidOperationException();
        }
    }

    private sealed partial class SecondaryStrategy : GridLinker.LinkStrategy
    {
        /// <summary>
        /// The first batch becomes firstSecondaryChannels; each later one links to the previous
        /// secondary batch.
        /// </summary>
        internal override void Apply(List<ChannelBase2> channels, SheetBase sheet)
        {
            base.Apply(channels,sheet);
            if(owner.firstSecondaryChannels == null)
            {
                owner.firstSecondaryChannels = channels;
            }
            else
            {
                LinkPrevious(owner.lastSecondaryChannels,channels);
            }
            owner.lastSecondaryChannels = channels;
        }

        /// <summary>
        /// Rebuilds endValues from the first secondary batch, so Apply must have run at least once
        /// before this; with no batch, iterating the null list throws.
        /// </summary>
        internal override void Finish()
        {
            ApplyTarget(owner.lastSecondaryChannels,true,true,true);
            owner.endValues = new List<ValueTriple>(owner.node.dlxh());
            foreach(ChannelBase2 channel in owner.firstSecondaryChannels)
            {
                ValueTriple value = channel.primaryStream;
                value.Secondary = value.Primary;
                value.Tertiary = value.Primary;
                owner.endValues.Add(value);
            }
        }

        /// <summary>
        /// Reconnects the first secondary batch to the forward chain's last batch, then writes the
        /// source containers into slot 1 of the last secondary batch.
        /// </summary>
        internal override void Reset()
        {
            LinkPrevious(owner.lastChannels,owner.firstSecondaryChannels);
            foreach(ChannelBase2 channel in owner.lastSecondaryChannels)
            {
                ValueTriple value = channel.secondaryStream;
                value.Secondary = value.Primary;
                value.Tertiary = value.Primary;
            }
            ApplySource(owner.lastSecondaryChannels,true,false,true);
        }
    }
}
internal sealed class LineStyle2
{
    private float[] dashes;
    private SaveMode cap;
    /// <summary>
    /// Default tile size is 50 by 50; only the four-argument constructor and the setters change it.
    /// </summary>
    private float tileWidth = 50f;
    private float tileHeight = 50f;
    public LineStyle2(float[] dashes)
    {
        ResetCap();
        this.dashes = dashes;
    }
    public LineStyle2(float[] dashes, SaveMode cap)
    {
        ResetCap();
        this.dashes = dashes;
        this.cap = cap;
    }
    public LineStyle2(float[] dashes, SaveMode cap, float tileWidth, float tileHeight)
    {
        ResetCap();
        this.dashes = dashes;
        this.cap = cap;
        // Only values above -1 replace the default. Passing -1 keeps 50, 0 sets 0, and -0.5 sets
        // -0.5; the setters apply no such filter.
        if(tileWidth > -1f)
        {
            this.tileWidth = tileWidth;
        }
        if(tileHeight > -1f)
        {
            this.tileHeight = tileHeight;
        }
    }

    private void ResetCap()
    {
        cap = default(SaveMode);
    }

    public float[] GetDashes()
    {
        return dashes;
    }

    public void SetDashes(float[] dashes)
    {
        this.dashes = dashes;
    }

    public SaveMode GetCap()
    {
        return cap;
    }

    public void SetCap(SaveMode cap)
    {
        this.cap = cap;
    }

    public float GetTileWidth()
    {
        return tileWidth;
    }

    public void SetTileWidth(float tileWidth)
    {
        this.tileWidth = tileWidth;
    }

    public float GetTileHeight()
    {
        return tileHeight;
    }

    public void SetTileHeight(float tileHeight)
    {
        this.tileHeight = tileHeight;
    }

    /// <summary>
    /// Shares the same dashes array. A width set to -5 through SetTileWidth clones as 50, because
    /// the constructor filter rejects it.
    /// </summary>
    public object Clone()
    {
        LineStyle2 copy = new LineStyle2(dashes,cap,tileWidth,tileHeight);
        return copy;
    }

    /// <summary>
    /// dashes contributes its reference hash, so a null array throws here, and equal-content arrays
    /// hash differently.
    /// </summary>
    public override int GetHashCode()
    {
        int prime = 31;
        int result = 1;
        result = prime * result + tileHeight.GetHashCode();
        result = prime * result + dashes.GetHashCode();
        result = prime * result + tileWidth.GetHashCode();
        result = prime * result + cap.GetHashCode();
        return result;
    }

    public override bool Equals(object obj)
    {
        if(obj == null || GetType() != obj.GetType()) {
            return false;
        }
        LineStyle2 other = (LineStyle2)obj;
        if(!tileHeight.Equals(other.tileHeight)) {
            return false;
        }
        // object.Equals on arrays compares references, so two styles with equal but distinct dash
        // arrays are unequal, matching GetHashCode.
        if(!object.Equals(dashes,other.dashes)) {
            return false;
        }
        if(!tileWidth.Equals(other.tileWidth)) {
            return false;
        }
        if(cap != other.cap) {
            return false;
        }
        return true;
    }
}
[Serializable]
internal sealed class CompatibleTypeBinder : FontSubsetter4
{
    private bool initialized = false;
    public CompatibleTypeBinder()
    {
        // initialized is always false on entry, so every instance fills allowedTypes.
        bool needsInit = !initialized;
        if(needsInit)
        {
            InitAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Leaves allowedTypes as it is, without calling InitAllowedTypes.
    /// </summary>
    public CompatibleTypeBinder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231114);
    }

    private void InitAllowedTypes()
    {
        // Both entries are NumericValue3.
        allowedTypes = new Type[]{typeof(NumericValue3),typeof(NumericValue3)};
    }

    /// <summary>
    /// Descends into child tables while the lookup returns 0, then casts the found item to
    /// TextItem, which throws InvalidCastException on another type. Baseline and Advance are then
    /// set from two PeekDnh calls in that order. It always returns true.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        ConfigTable table = context.GetCurrentScope().__nbb4e4400fd47125570dfa427();
        while(table.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580472787)) == 0)
        {
            table = table.GetChildTable(StringDecoder2.GetString(1580233674));
        }
        TextItem item = (TextItem)table.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233697));
        item.Baseline = context.PeekDnh().ToSingle();
        item.Advance = context.PeekDnh().ToSingle();
        return true;
    }
}
internal sealed class PageAnnotationContext
{
    private OperatorList operators;
    private DraneZo.Annotations.AnnotationCollection annotations;
    private DraneZo.Page page;
    private System.Drawing.PointF origin;
    /// <summary>
    /// Page and annotations start null; the origin starts at the default point (0, 0).
    /// </summary>
    internal PageAnnotationContext()
    {
        SetContext(new OperatorList());
        SetOrigin(default(System.Drawing.PointF));
    }

    public OperatorList GetContext()
    {
        return operators;
    }

    public void SetContext(OperatorList operators)
    {
        this.operators = operators;
    }

    public DraneZo.Annotations.AnnotationCollection GetAnnotations()
    {
        return annotations;
    }

    public void SetAnnotations(DraneZo.Annotations.AnnotationCollection annotations)
    {
        this.annotations = annotations;
    }

    public DraneZo.Page GetPage()
    {
        return page;
    }

    public void SetPage(DraneZo.Page page)
    {
        this.page = page;
    }

    internal System.Drawing.PointF GetOrigin()
    {
        return origin;
    }

    internal void SetOrigin(System.Drawing.PointF origin)
    {
        this.origin = origin;
    }
}
internal abstract class PatternMatcher : ITokenReader
{
    protected RecordBase3 contentSource;
    internal IFeatureLookup ruleFactory;
    protected FontTableKind matchContext;
    public abstract bool TryRead(LayoutItem5 item, ref int index);

    internal PatternMatcher(RecordBase3 contentSource, FontTableKind matchContext, IFeatureLookup ruleFactory)
    {
        this.contentSource = contentSource;
        this.ruleFactory = ruleFactory;
        this.matchContext = matchContext;
    }

    /// <summary>
    /// Advances index through up to length positions. Positions that ShouldApplyLookup flags are
    /// skipped without counting, and reaching the item's end while skipping returns at once.
    /// Lookups are consulted only in order, when the counted position equals the next lookup's
    /// First(). For example, with length 3 and one lookup at 1, position 0 steps by one; then an
    /// accepting filter that moves index by 2 makes matched 3. It returns true on every path.
    /// </summary>
    protected bool MatchSequence(LayoutItem5 item, ref int index, int length, IndexPair2[] lookups)
    {
        int matched = 0;
        int lookupIndex = lookups.Length != 0 ? 0 : lookups.Length;
        while(matched < length && index < item.GetCurrentItem().__n93c9bf27731fdaf226517407())
        {
            while(GlyphShaping.ShouldApplyLookup(item.GetCurrentItem().gywl(index).egql(),item.GetSource().__ndb064bcc0e5abdf50b6df8d6().edco(),contentSource))
            {
                index = index + 1;
                if(index == item.GetCurrentItem().__n93c9bf27731fdaf226517407())
                {
                    return true;
                }
            }
            bool accepted;
            IFilterWriter filter;
            int startIndex = index;
            accepted = false;
            if(lookupIndex < lookups.Length)
            {
                if(matched == lookups[lookupIndex].First())
                {
                    filter = ruleFactory.FindFeature(matchContext,lookups[lookupIndex].Second());
                    if(filter == null)
                    {
                        accepted = false;
                    }
                    else
                    {
                        // The upper bound is measured from the current index, not from where
                        // matching began.
                        accepted = filter.TryAccept(item,ref index,index + length);
                    }
                    lookupIndex++;
                }
            }
            if(!accepted)
            {
                index = index + 1;
                matched++;
            }
            else
            {
                matched += index - startIndex;
            }
        }
        return true;
    }

    /// <summary>
    /// Reads start, start+1, and so on forward, or start, start-1, and so on backward, comparing
    /// each glyph's mapped index with the expected id.
    /// </summary>
    internal static bool MatchGlyphs(LayoutItem5 item, int start, ushort[] glyphIds, KeyIndexMap map, bool forward)
    {
        if(!FitsInRange(item,start,glyphIds.Length,forward))
        {
            return false;
        }
        for(int offset = 0; offset < glyphIds.Length; offset++)
        {
            GlyphInfo glyph = forward ? item.GetCurrentItem()[start + offset].egql() : item.GetCurrentItem()[start - offset].egql();
            int glyphIndex = map.GetIndex(glyph);
            if(glyphIds[offset] != glyphIndex)
            {
                return false;
            }
        }
        return true;
    }

    internal static bool MatchGlyphs(LayoutItem5 item, int start, ushort[] glyphIds, bool forward)
    {
        if(!FitsInRange(item,start,glyphIds.Length,forward))
        {
            return false;
        }
        for(int offset = 0; offset < glyphIds.Length; offset++)
        {
            GlyphInfo actual = forward ? item.GetCurrentItem()[start + offset].egql() : item.GetCurrentItem()[start - offset].egql();
            // Each expected id is wrapped in a SymbolKey and compared with object.Equals.
            GlyphInfo expected = new SymbolKey(glyphIds[offset]);
            if(!object.Equals(actual,expected))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Skips flagged glyphs before each comparison and reports through skipped whether any were
    /// passed over. start must already be a valid position, since IsOutOfRange only detects the
    /// exact boundary. Forward with 3 glyphs, ids of length 2 and start 1 matches at 1 and 2, then
    /// hits the end on the last id and returns true; start 2 hits the end after the first id and
    /// returns false.
    /// </summary>
    internal static bool MatchGlyphs(LayoutItem5 item, int start, ushort[] glyphIds, bool forward, bool skipIgnored, RecordBase3 record, PackedFlags flags, out bool skipped)
    {
        skipped = false;
        if(!skipIgnored)
        {
            return MatchGlyphs(item,start,glyphIds,forward);
        }
        int position = start;
        if(IsOutOfRange(item,position,forward))
        {
            return false;
        }
        for(int glyphIndex = 0; glyphIndex < glyphIds.Length; glyphIndex++)
        {
            while(GlyphShaping.ShouldApplyLookup(item.GetCurrentItem().gywl(position).egql(),item.GetSource().__ndb064bcc0e5abdf50b6df8d6().edco(),record))
            {
                if(!skipped)
                {
                    skipped = true;
                }
                if(forward)
                {
                    position++;
                }
                else
                {
                    position--;
                }
                if(IsOutOfRange(item,position,forward))
                {
                    return false;
                }
            }
            GlyphInfo actual = item.GetCurrentItem().gywl(position).egql();
            GlyphInfo expected = new SymbolKey(glyphIds[glyphIndex]);
            if(!object.Equals(actual,expected))
            {
                return false;
            }
            if(forward)
            {
                position++;
            }
            else
            {
                position--;
            }
            if(IsOutOfRange(item,position,forward))
            {
                return glyphIndex == glyphIds.Length - 1;
            }
        }
        return true;
    }

    /// <summary>
    /// Checks only the far end of the span. With 5 glyphs, start 3 and length 2 end at 4 and fit,
    /// while length 3 ends at 5 and fails. Backward from start 1 with length 3 ends at -1 and
    /// fails.
    /// </summary>
    private static bool FitsInRange(LayoutItem5 item, int start, int length, bool forward)
    {
        int end = 0;
        if(forward)
        {
            end = start + length - 1;
            if(end > item.GetCurrentItem().__n93c9bf27731fdaf226517407() - 1)
            {
                return false;
            }
        }
        else
        {
            end = start - length + 1;
            if(end < 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same range check and reading order as the other overloads, delegating each comparison to the
    /// pattern by offset.
    /// </summary>
    internal static bool MatchGlyphs(LayoutItem5 item, int start, PatternMatcher.IPatternElement pattern, bool forward)
    {
        if(!FitsInRange(item,start,pattern.GetLength(),forward))
        {
            return false;
        }
        for(int offset = 0; offset < pattern.GetLength(); offset++)
        {
            GlyphInfo glyph = forward ? item.GetCurrentItem()[start + offset].egql() : item.GetCurrentItem()[start - offset].egql();
            if(!pattern.Matches(offset,glyph))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True only one step past either end: at the glyph count going forward, or at -1 going
    /// backward.
    /// </summary>
    private static bool IsOutOfRange(LayoutItem5 item, int position, bool forward)
    {
        if(forward)
        {
            return position == item.GetCurrentItem().__n93c9bf27731fdaf226517407();
        }
        return position == -1;
    }

    /// <summary>
    /// Lets MatchGlyphs test a glyph at each offset of a fixed-length pattern.
    /// </summary>
    internal interface IPatternElement
    {
        int GetLength();

        bool Matches(int index, GlyphInfo glyph);
    }
}
