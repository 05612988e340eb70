/*
 * Collects named elements into an ElementMap while walking a model. Container children are
 * visited; symbol bindings and named attribute sources store an ElementNode in the map, and some
 * names are queued in pendingNames. Expression nodes hand their element back through the shared
 * current field, which Visit(AttributeSource) clears before visiting and reads afterwards. After a
 * container's children are done, the bcfq() part of each queued name's node is visited with a
 * PendingNameSet over the queue. Most other node kinds are ignored.
 */
using System.Collections.Generic;

/// <summary>
/// Walks a model and registers the elements it declares in an element map.
/// </summary>
internal sealed class ModelVisitor : IVisitor5, IShapeBrush
{
    private ElementMap elements;
    private ElementFactory3 factory;
    private ModelElement current;
    /// <summary>
    /// Queue shared by every container visit of this instance; Visit(ModelContainer) reads it but
    /// nothing in this class removes entries.
    /// </summary>
    private List<string> pendingNames = new List<string>();

    public ModelVisitor(ElementMap elements, ElementFactory3 factory)
    {
        this.elements = elements;
        this.factory = factory;
    }

    public void Visit(ModelContainer a)
    {
        foreach (ModelChild child in a.chna())
        {
            child.Accept(this);
        }
        if (pendingNames.Count != 0)
        {
            foreach (string name in pendingNames)
            {
                // The cast requires the stored value to be an ElementNode; a new PendingNameSet
                // over the same list is built for each name.
                ElementNode node = (ElementNode)elements[name];
                IVisitor5 pendingVisitor = new PendingNameSet(pendingNames);
                node.bcfq().Accept(pendingVisitor);
            }
        }
    }

    public void Visit(AttributeSource a)
    {
        // current is cleared so an element left over from an earlier visit cannot be registered;
        // only Default kinds visit dlur(), so for other kinds GetForeColor stays null and nothing
        // is stored.
        AttributeKind kind = a.dlut();
        SetForeColor(null);
        if (kind == AttributeKind.Default)
        {
            a.dlur().Accept(this);
        }
        if (GetForeColor() != null)
        {
            // dlup() is wrapped in a ValueWrapper3 unless it already is one, and only a NamedValue
            // inside it supplies the map key.
            ValueWrapper3 wrapper = a.dlup() as ValueWrapper3 ?? new ValueWrapper3(a.dlup(), null);
            if (wrapper.dowb() is NamedValue)
            {
                string name = ((NamedValue)wrapper.dowb()).binw();
                // Every element is stored under the name, but only IConfigHolder elements are
                // queued for the pending pass.
                if (GetForeColor() is IConfigHolder)
                {
                    pendingNames.Add(name);
                }
                elements[name] = GetForeColor();
            }
        }
    }

    public void Visit(TextNode a)
    {
    }

    public void Visit(CommentNode2 a)
    {
    }

    public void Visit(DocumentNode a)
    {
    }

    public void Visit(AttributeNode3 a)
    {
    }

    public void Visit(DeclarationNode a)
    {
    }

    /// <summary>
    /// The script node itself is not inspected; the walk continues on the dispatcher from cljl().
    /// </summary>
    public void Visit(ScriptNode a)
    {
        NodeDispatcher dispatcher = a.cljl();
        dispatcher.Accept(this);
    }

    public void Visit(ImportNode a)
    {
    }

    public void Visit(ExportNode a)
    {
    }

    /// <summary>
    /// Bindings are stored and always queued, unlike attribute sources, which queue only
    /// IConfigHolder elements.
    /// </summary>
    public void Visit(SymbolBinding a)
    {
        elements[a.GetName()] = CreateElement(a);
        pendingNames.Add(a.GetName());
    }

    public void Visit(LabelNode a)
    {
    }

    public void Visit(BlockNode a)
    {
    }

    public void Visit(LoopNode a)
    {
    }

    public void Visit(VisitableWrapper a)
    {
    }

    public void Visit(PayloadWrapper a)
    {
    }

    public void Visit(TryNode a)
    {
    }

    public void Visit(CatchNode a)
    {
    }

    public void Visit(SwitchNode a)
    {
    }

    public void Visit(CaseNode a)
    {
    }

    public void Visit(BreakNode a)
    {
    }

    public void Visit(ExpressionNode2 a)
    {
        SetForeColor(CreateElement(a));
    }

    public void Visit(ValueWrapper3 a)
    {
    }

    public void Visit(AssignmentNode a)
    {
    }

    public void Visit(CallNode a)
    {
    }

    public void Visit(NewNode a)
    {
    }

    public void Visit(GraphNode a)
    {
    }

    public void Visit(NamedValue a)
    {
    }

    public void Visit(IndexNode a)
    {
    }

    public void Visit(LiteralNode a)
    {
    }

    public void Visit(UnaryNode a)
    {
    }

    public void Visit(BinaryNode a)
    {
    }

    public void Visit(ConditionNode a)
    {
    }

    public void Visit(LambdaNode a)
    {
    }

    public void Visit(TypeNode a)
    {
    }

    public void Visit(ModelChild a)
    {
    }

    /// <summary>
    /// Apart from the current-element pair and GetGradient, the IShapeBrush members here return
    /// null or false, or do nothing.
    /// </summary>
    public bool IsSolid()
    {
        return false;
    }

    public ModelElement GetForeColor()
    {
        return current;
    }

    public void SetForeColor(ModelElement element)
    {
        current = element;
    }

    public ModelScope GetPattern()
    {
        return null;
    }

    /// <summary>
    /// Returns the factory, which CreateElement uses to obtain new elements through
    /// Resources().biik().
    /// </summary>
    public IDocumentContext GetGradient()
    {
        return factory;
    }

    public ModelElement GetBackColor()
    {
        return null;
    }

    public ModelElement MapElement(ModelElement element)
    {
        return null;
    }

    public BuildResultType BuildResult()
    {
        return null;
    }

    public void Paint(ElementNode a, ModelScope b, ModelElement[] c)
    {
    }

    /// <summary>
    /// Takes a fresh element from the factory and copies three values from source onto it:
    /// __n6a7329bcad257ffed29d1754 through bcfr, the name through bcfp and the tags through bcft.
    /// </summary>
    private ElementNode CreateElement(IConfigHolder source)
    {
        ElementNode element = GetGradient().Resources().biik();
        element.bcfr(source.__n6a7329bcad257ffed29d1754());
        element.bcfp(source.GetName());
        element.bcft(source.GetTags());
        return element;
    }
}
