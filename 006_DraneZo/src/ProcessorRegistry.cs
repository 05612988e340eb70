/*
 * Turns tree nodes into layout objects by looking up a handler for each node's exact runtime type
 * and letting it append to a list that the caller supplies. The constructor fills the table once.
 * Dispatch skips unregistered types without error, while DispatchSingle requires exactly one
 * result. Child-walking handlers hold the registry and call Dispatch recursively, so a subtree
 * flattens into one list in cursor order. Several handlers wrap a node's view in outer views built
 * over new wrapper nodes, which the static Create helpers splice in between the node and its
 * parent.
 */
using System;
using System.Collections.Generic;

internal sealed class ProcessorRegistry : IModuleBuilder
{
    /// <summary>
    /// Keyed on the exact type, so a subclass of a registered type finds no entry. A plain
    /// NodeHandler value does nothing, so those types produce the same visible result as
    /// unregistered ones.
    /// </summary>
    private Dictionary<Type, ProcessorRegistry.NodeHandler> _selectors = new Dictionary<Type, ProcessorRegistry.NodeHandler>();

    public ProcessorRegistry()
    {
        RegisterAll();
    }

    /// <summary>
    /// Runs from the constructor. Each type may appear only once, because Register uses
    /// Dictionary.Add: a repeated type throws ArgumentException and the registry cannot be built.
    /// One handler class may serve several types, as ErcEmitter does here. The child emitters
    /// receive this while construction is still running, but they only use it later, inside Emit.
    /// </summary>
    protected void RegisterAll()
    {
        Register(typeof(ChildBuilder), new KwlEmitter());
        Register(typeof(StyleBase), new NodeHandler());
        Register(typeof(ResultType68), new WbEmitter());
        Register(typeof(MeasureAdapter), new SvvEmitter());
        Register(typeof(ShapeLayer3), new ErcEmitter());
        Register(typeof(ElementState5), new ZkpEmitter());
        Register(typeof(SvgStyleElement), new AprEmitter());
        Register(typeof(RequestRouter), new McnEmitter());
        Register(typeof(ListElementRule), new ProxyEmitter());
        Register(typeof(ClampedLayout), new ZdtEmitter());
        Register(typeof(BlockProperties), new YwmEmitter());
        Register(typeof(LinkProperties), new ZpgChildEmitter(this));
        Register(typeof(ComputedStyleBox), new ObqEmitter());
        Register(typeof(MarkupElement2), new RrnEmitter());
        Register(typeof(ResultType03), new EinEmitter());
        Register(typeof(TableStateTracker), new RtvEmitter());
        Register(typeof(SourceElement), new HesEmitter());
        Register(typeof(Marker2), new MieChildEmitter(this));
        Register(typeof(ValidatingOperator), new NodeHandler());
        Register(typeof(CharacterCell), new BapEmitter());
        Register(typeof(SourceFileInfo), new AoxTextEmitter());
        Register(typeof(BoxModel), new OgrSelectEmitter());
        Register(typeof(ResultType58), new OgrEmitter());
        Register(typeof(FlowLayoutBlock), new AbkjEmitter());
        Register(typeof(BlockLayoutRenderer), new BnwEmitter());
        Register(typeof(LocatedElement), new AayiEmitter());
        Register(typeof(BlockArea), new IswEmitter());
        Register(typeof(DocumentMarker), new VboEmitter());
        Register(typeof(TemplateElement2), new TciEmitter());
        Register(typeof(AssignNode), new LncEmitter());
        Register(typeof(ScopedElement), new NodeHandler());
        Register(typeof(ContainerNode3), new NodeHandler());
        Register(typeof(ProfileComponent), new NodeHandler());
        Register(typeof(ImageXObjectInfo), new NodeHandler());
        Register(typeof(BridgeNode), new NodeHandler());
        Register(typeof(RegisteredComponent), new NodeHandler());
        Register(typeof(TemplateElement), new KxxChildEmitter(this));
        Register(typeof(MetadataRule), new ErcEmitter());
    }

    protected void Register(Type type, ProcessorRegistry.NodeHandler selector)
    {
        _selectors.Add(type, selector);
    }

    /// <summary>
    /// Appends to result instead of returning a list, so recursive handlers share one list. A type
    /// with no entry adds nothing and raises no error.
    /// </summary>
    public void Dispatch(Node10 node, List<ILayoutNode2> result)
    {
        ProcessorRegistry.NodeHandler handler;
        if (_selectors.TryGetValue(node.GetType(), out handler))
        {
            handler.Emit(node, result);
        }
    }

    /// <summary>
    /// Wraps Dispatch for callers that need exactly one layout object. Zero results throw, as for a
    /// SourceFileInfo with empty text or a ChildBuilder with count 0. More than one result also
    /// throws, as for a Marker2 whose children emit several. Both cases raise
    /// InvalidOperationException with the node type in the message.
    /// </summary>
    public ILayoutNode2 DispatchSingle(Node10 node)
    {
        List<ILayoutNode2> result = new List<ILayoutNode2>();
        Dispatch(node, result);
        if (result.Count == 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579547382) + node.GetType()?.ToString() + StringDecoder2.GetString(1579547287));
        }
        if (result.Count > 1)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579547296) + node.GetType()?.ToString() + StringDecoder2.GetString(1579533658));
        }
        return result[0];
    }

    /// <summary>
    /// These factory methods keep no state; each call builds a new object from its arguments.
    /// </summary>
    public DocumentPageHandler CreatePageHandler(ResourceLoader6 loader, Declaration2 declaration)
    {
        return new DocumentPageHandler(loader, declaration);
    }

    public PageRenderer12 CreatePageRenderer(ResourceLoader6 loader, ExternalGraphic graphic)
    {
        return new PageRenderer12(loader, graphic);
    }

    public PathSearchContext Emit(DocumentPageHandler handler, NamespaceRule rule)
    {
        return new PathSearchContext(handler, rule);
    }

    public OutputFilter CreateOutputFilter(DocumentPageHandler handler, MetadataRule rule)
    {
        return new OutputFilter(handler, rule);
    }

    public InlineFormatter Lower(DocumentPageHandler handler, ScriptElement script, ExtentAwareNode node)
    {
        return new InlineFormatter(handler, script, node);
    }

    public InlineFormatter Lower(DocumentPageHandler handler, ScriptElement script, ItemLayout layout)
    {
        return new InlineFormatter(handler, script, layout);
    }

    /// <summary>
    /// Splices a new BlockProperties between node and its parent. The wrapper takes the old parent
    /// first, then node points at the wrapper, so the order of these two assignments matters.
    /// CreateOgrNode and CreateStyleBoxNode follow the same pattern with their own wrapper types.
    /// </summary>
    internal static BlockProperties CreateYwmNode(Node10 node)
    {
        BlockProperties wrapper = new BlockProperties();
        wrapper.ParentNode = node.ParentNode;
        node.ParentNode = wrapper;
        SlotTable4 slots = new SlotTable4(wrapper, new SlotTable4(wrapper, null));
        wrapper.ReadIdentity(slots);
        return wrapper;
    }

    internal static BoxModel CreateOgrNode(Node10 node)
    {
        BoxModel wrapper = new BoxModel();
        wrapper.ParentNode = node.ParentNode;
        node.ParentNode = wrapper;
        SlotTable4 slots = new SlotTable4(wrapper, new SlotTable4(wrapper, null));
        wrapper.ReadIdentity(slots);
        return wrapper;
    }

    /// <summary>
    /// Same splice, but the wrapper is set up with Initialize and copies width, height and record
    /// id from node. Node must therefore implement IDimensionProvider and derive from TreeNodeBase,
    /// or the casts throw InvalidCastException.
    /// </summary>
    private static ListElementRule CreateListElementNode(Node10 node)
    {
        ListElementRule wrapper = new ListElementRule();
        wrapper.ParentNode = node.ParentNode;
        node.ParentNode = wrapper;
        SlotTable4 slots = new SlotTable4(wrapper, new SlotTable4(wrapper, null));
        wrapper.Initialize(slots);
        wrapper.SetWidth(((IDimensionProvider)node).GetWidth());
        wrapper.SetHeight(((IDimensionProvider)node).GetHeight());
        wrapper.SetRecordId(((TreeNodeBase)node).GetRecordId());
        return wrapper;
    }

    private static ComputedStyleBox CreateStyleBoxNode(Node10 node)
    {
        ComputedStyleBox wrapper = new ComputedStyleBox();
        wrapper.ParentNode = node.ParentNode;
        node.ParentNode = wrapper;
        SlotTable4 slots = new SlotTable4(wrapper, new SlotTable4(wrapper, null));
        wrapper.ReadIdentity(slots);
        return wrapper;
    }

    internal sealed class RtvEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new ContainerNode6((TableStateTracker)node));
        }
    }

    internal sealed class AoxTextEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            SourceFileInfo info = (SourceFileInfo)node;
            // A null or empty text produces no layout object.
            if (!string.IsNullOrEmpty(info.GetText()))
            {
                result.Add(new ContentBlock3(info));
            }
        }
    }

    internal sealed class ZkpEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new ControlBoxLayout((ElementState5)node));
        }
    }

    internal sealed class BapEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            CharacterCell cell = (CharacterCell)node;
            // Cells whose character is 0 are dropped.
            if (cell.GetCharacter() != 0)
            {
                result.Add(new TextRunLayout3(cell));
            }
        }
    }

    internal sealed class EinEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new TabStopLayout((ResultType03)node));
        }
    }

    internal sealed class KxxChildEmitter : ProcessorRegistry.NodeHandler
    {
        private ProcessorRegistry _registry;

        internal KxxChildEmitter(ProcessorRegistry registry)
        {
            _registry = registry;
        }

        /// <summary>
        /// Emits the element's own renderer first, then each child through the registry, so the
        /// parent comes before its whole subtree in result. A null cursor leaves only the parent's
        /// entry.
        /// </summary>
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new ElementRenderer((TemplateElement)node));
            IQueue<Node10> children = node.GetChildCursor();
            if (children == null)
            {
                return;
            }
            while (children.MoveNext())
            {
                Node10 child = children.Next();
                _registry.Dispatch(child, result);
            }
        }
    }

    internal sealed class VboEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new HeaderBufferFactory((DocumentMarker)node));
        }
    }

    internal sealed class LncEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            ChartBarPanel panel = new ChartBarPanel((AssignNode)node);
            result.Add(panel);
        }
    }

    internal sealed class KwlEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            ChildBuilder builder = (ChildBuilder)node;
            // A builder with a count of zero contributes nothing.
            if (builder.GetCount() > 0)
            {
                result.Add(new FloatingNode(builder));
            }
        }
    }

    internal sealed class ErcEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            // Registered for both ShapeLayer3 and MetadataRule, so nodes of either type must be
            // castable to LinkBase here or the cast throws.
            result.Add(new BorderedCell((LinkBase)node));
        }
    }

    internal sealed class YwmEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new LayoutBox4((BlockProperties)node));
        }
    }

    internal sealed class HesEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new PlotRenderer((SourceElement)node));
        }
    }

    internal sealed class AbkjEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            // A width of exactly 95 emits the bare view; any other width nests it inside three
            // wrapper views.
            if (((FlowLayoutBlock)node).GetWidth() == 95)
            {
                result.Add(new DiffSequenceBuilder((FlowLayoutBlock)node));
                return;
            }
            // C# evaluates left to right, so the wrappers are spliced outermost first. With
            // original parent P, the chain becomes P, outer BoxModel, ListElementRule, inner
            // BoxModel, node, matching the nesting of the views. Each helper call re-parents node
            // again, so calling them in another order would change that chain.
            result.Add(new ElementBase6(ProcessorRegistry.CreateOgrNode(node)).Wrap(new LayoutBox8(ProcessorRegistry.CreateListElementNode(node)).Wrap(new ElementBase6(ProcessorRegistry.CreateOgrNode(node)).Wrap(new DiffSequenceBuilder((FlowLayoutBlock)node)))));
        }
    }

    public sealed class ProxyEmitter : ProcessorRegistry.NodeHandler
    {
        private bool IsShapeOrLink(Node10 node)
        {
            if (node == null)
            {
                return false;
            }
            return node is ShapeLayer3 || node is LinkProperties;
        }

        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            // The parent is tested before any Create helper re-parents node. IsShapeOrLink treats
            // a null parent as neither.
            if (IsShapeOrLink(node.GetParent()))
            {
                // Under a ShapeLayer3 or LinkProperties parent, three wrapper views enclose the
                // list view, spliced outermost first: BlockProperties, then ComputedStyleBox, then
                // BoxModel.
                result.Add(new LayoutBox4(ProcessorRegistry.CreateYwmNode(node)).Wrap(new ParagraphLayout3(ProcessorRegistry.CreateStyleBoxNode(node)).Wrap(new ElementBase6(ProcessorRegistry.CreateOgrNode(node)).Wrap(new LayoutBox8((ListElementRule)node)))));
                return;
            }
            // Any other parent, including none, gets only a BoxModel wrapper around the list view.
            result.Add(new ElementBase6(ProcessorRegistry.CreateOgrNode(node)).Wrap(new LayoutBox8((ListElementRule)node)));
        }
    }

    internal sealed class MieChildEmitter : ProcessorRegistry.NodeHandler
    {
        private ProcessorRegistry _registry;

        internal MieChildEmitter(ProcessorRegistry registry)
        {
            _registry = registry;
        }

        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            // Unlike KxxChildEmitter, this adds nothing for the node itself; only its children's
            // results reach the list. The cursor is cast directly, so a non-null cursor of another
            // type throws InvalidCastException.
            ICursor2<Node10> children = (ICursor2<Node10>)node.GetChildCursor();
            if (children == null)
            {
                return;
            }
            while (children.MoveNext())
            {
                Node10 child = children.Next();
                _registry.Dispatch(child, result);
            }
        }
    }

    internal sealed class ZdtEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            ElementBase6 outer = new ElementBase6(ProcessorRegistry.CreateOgrNode(node));
            // The node sits innermost as an ElementBase6 over a BoxModel cast, under
            // ComputedStyleBox, ListElementRule and BoxModel wrappers. The outermost wrapper is
            // spliced first, at the line above.
            result.Add(outer.Wrap(new LayoutBox8(ProcessorRegistry.CreateListElementNode(node)).Wrap(new ParagraphLayout3(ProcessorRegistry.CreateStyleBoxNode(node)).Wrap(new ElementBase6((BoxModel)node)))));
        }
    }

    internal sealed class ZpgChildEmitter : ProcessorRegistry.NodeHandler
    {
        private ProcessorRegistry _registry;

        internal ZpgChildEmitter(ProcessorRegistry registry)
        {
            _registry = registry;
        }

        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            // Each child's output is tracked by recording the list length before it is dispatched.
            Node10.NodeEnumerator children = ((LinkProperties)node).GetChildCursor();
            if (children != null)
            {
                while (children.MoveNext())
                {
                    Node10 child = children.GetCurrent();
                    int count = result.Count;
                    if (child != null)
                    {
                        _registry.Dispatch(child, result);
                    }
                    // Only the first new entry is checked. If it is a CachedNodeSource it gets
                    // this LinkProperties as its context; any further entries from the same child
                    // are left unchanged. A null child adds nothing, so this test fails for it.
                    if (result.Count > count)
                    {
                        CachedNodeSource source = result[count] as CachedNodeSource;
                        if (source != null)
                        {
                            source.SetContext(node as LinkProperties);
                        }
                    }
                }
            }
        }
    }

    internal sealed class ObqEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            // As in AbkjEmitter, a width of 95 emits the bare paragraph view; any other width
            // places it inside ListElementRule and BoxModel wrappers.
            if (((ComputedStyleBox)node).GetWidth() == 95)
            {
                result.Add(new ParagraphLayout3((ComputedStyleBox)node));
                return;
            }
            result.Add(new ElementBase6(ProcessorRegistry.CreateOgrNode(node)).Wrap(new LayoutBox8(ProcessorRegistry.CreateListElementNode(node)).Wrap(new ParagraphLayout3((ComputedStyleBox)node))));
        }
    }

    internal sealed class AayiEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new LocatedElementView((LocatedElement)node));
        }
    }

    /// <summary>
    /// Base of every handler. Its own Emit adds nothing, so types registered with a plain instance
    /// produce no output.
    /// </summary>
    internal class NodeHandler
    {
        public virtual void Emit(Node10 node, List<ILayoutNode2> result)
        {
        }
    }

    internal sealed class RrnEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new LayoutBlockProcessor((MarkupElement2)node));
        }
    }

    internal sealed class SvvEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            // Same wrapper chain as ZdtEmitter, with a BorderedCell innermost. The outer
            // ElementBase6 here also takes a true argument.
            ElementBase6 outer = new ElementBase6(ProcessorRegistry.CreateOgrNode(node), true);
            result.Add(outer.Wrap(new LayoutBox8(ProcessorRegistry.CreateListElementNode(node)).Wrap(new ParagraphLayout3(ProcessorRegistry.CreateStyleBoxNode(node)).Wrap(new BorderedCell((ShapeLayer3)node)))));
        }
    }

    internal sealed class OgrEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            ElementBase6 outer = new ElementBase6(ProcessorRegistry.CreateOgrNode(node));
            // Two wrappers, BoxModel outside ListElementRule, around an ElementBase6 over the node
            // itself.
            result.Add(outer.Wrap(new LayoutBox8(ProcessorRegistry.CreateListElementNode(node)).Wrap(new ElementBase6((BoxModel)node))));
        }
    }

    internal sealed class IswEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new SegmentFrameWriter((BlockArea)node));
        }
    }

    internal sealed class OgrSelectEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            BoxModel box = node as BoxModel;
            // Dispatch reaches this handler only for nodes whose exact type is BoxModel, so the as
            // cast yields a box there. Positioned boxes get a PositionedElement, and all others
            // get a plain ElementBase6.
            if (box.IsPositioned())
            {
                result.Add(new PositionedElement(box));
                return;
            }
            result.Add(new ElementBase6(box));
        }
    }

    internal sealed class TciEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new CachedResourceHandler((TemplateElement2)node));
        }
    }

    internal sealed class McnEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new ParagraphLayout6((RequestRouter)node));
        }
    }

    internal sealed class AprEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new PageNode((SvgStyleElement)node));
        }
    }

    internal sealed class BnwEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            result.Add(new LayoutElementRenderer((BlockLayoutRenderer)node));
        }
    }

    internal sealed class WbEmitter : ProcessorRegistry.NodeHandler
    {
        public override void Emit(Node10 node, List<ILayoutNode2> result)
        {
            ResultType68 value = node as ResultType68;
            // A node that is not a ResultType68 is ignored here rather than causing an exception.
            if (value != null)
            {
                result.Add(new ResultTypeView(value));
            }
        }
    }
}
