/*
 * Walks a tree of TreeNode18 nodes, letting a priority provider decide per node whether to skip
 * it, hand it its own dispatch, or descend straight into its children. Every typed Visit method
 * defaults to visiting the children, so a subclass overrides only the node kinds it cares about.
 * The rest of the file declares small, independent types: error descriptors, simple model values,
 * a luminosity color blend, color properties, a CSS style rule, a name table, and a cluster
 * quality measure.
 */
using System;
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Type)]
abstract class NodeVisitor7
{
    private readonly ValueProvider priorityProvider;

    protected NodeVisitor7(ValueProvider provider)
    {
        this.priorityProvider = provider;
    }

    /// <summary>
    /// The exporter receives this visitor and drives the walk from its side.
    /// </summary>
    public void Visit(Exporter exporter)
    {
        exporter.__n8434553e4cedd6c23429b2a2(this);
    }

    /// <summary>
    /// Priority 2 prunes the node together with its whole subtree. Priority 1 lets the node call
    /// back through its own dispatch method. Any other value, such as 0, visits the children
    /// directly without a typed callback for the node itself.
    /// </summary>
    public void Visit(TreeNode18 node)
    {
        short priority = this.priorityProvider.GetPriority(node);
        if (2 == priority)
        {
            return;
        }
        if (1 == priority)
        {
            node.__n8434553e4cedd6c23429b2a2(this);
            return;
        }
        this.VisitChildren(node);
    }

    /// <summary>
    /// Recursion goes through Visit, so the priority check is applied again at every level.
    /// </summary>
    protected virtual void VisitChildren(TreeNode18 node)
    {
        foreach (TreeNode18 child in node.GetChildren())
        {
            this.Visit(child);
        }
    }

    public virtual void VisitText(VisitableNode2 node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitComment(ComScriptObject node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitScript(FormulaNode node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitStyle(VisitableNode7 node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitDirective(VisitableElement node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitElement(TreeNode18 node)
    {
        this.VisitChildren(node);
    }

    /// <summary>
    /// Iterates the exporter's children in the same way VisitChildren does for tree nodes.
    /// </summary>
    public virtual void VisitList(Exporter node)
    {
        foreach (TreeNode18 child in node.GetChildren())
        {
            this.Visit(child);
        }
    }

    public virtual void VisitTarget(TargetWrapper node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitFont(CompositeOutput node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitLink(FormulaField node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitMedia(ProxyAdapter node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitRule(WildcardPattern node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitPage(MarkupWriter2 node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitOption(TextElement node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitAnnotation(ExpressionNode4 node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitAnnotation(DocumentWriterNode node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitFormField(ElementNode4 node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitFormField(ElementReference node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitSection(HandlerAdapter node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitTable(SerializableStructure node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitIndentedText(IndentedTextNode node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitWidget(PairedTextNode node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitBookmark(MetadataBlock node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitNote(ContentNode4 node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitAction(CompositeNode3 node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitLayer(DocumentSection3 node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitSignature(Element5 node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitStamp(DocumentSection2 node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitNote(StyledTextOperation node)
    {
        this.VisitChildren(node);
    }

    public virtual void VisitMetadata(MetadataNode node)
    {
        this.VisitChildren(node);
    }

    /// <summary>
    /// Each item of the deferred sequence is put through the same priority check as a tree child.
    /// </summary>
    public virtual void VisitSequence(IDeferredResult sequence)
    {
        foreach (TreeNode18 item in sequence)
        {
            this.Visit(item);
        }
    }
}

/// <summary>
/// Error descriptors with fixed numeric codes 2001 to 2003, each paired with a decoded message
/// text.
/// </summary>
static class ErrorCatalog3
{
    public static ErrorInfo5 ElementError = new ErrorInfo5(2001u, StringDecoder2.GetString(1580571368));
    public static ErrorInfo5 SizeError = new ErrorInfo5(2002u, StringDecoder2.GetString(1580571326));
    public static ErrorInfo5 ValueError = new ErrorInfo5(2003u, StringDecoder2.GetString(1580590448));
}

sealed class NamedDescriptor : ModelBase
{
    /// <summary>
    /// The descriptor starts active; both hook overrides do nothing.
    /// </summary>
    public NamedDescriptor(string name, ReportElement element)
    {
        this.eqwd = name;
        this.target = element;
        this.isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}

sealed class VectorAdjuster : ColorBlendBase
{
    /// <summary>
    /// Keeps the hue and saturation of the backdrop but takes the luminance of the source, which is
    /// the luminosity blend mode of compositing.
    /// </summary>
    protected override System.Numerics.Vector3 BlendColors(System.Numerics.Vector3 source, System.Numerics.Vector3 backdrop)
    {
        return SetLuminance(backdrop, GetLuminance(source));
    }
}

sealed class ColorRegistry : ResolverBase4
{
    /// <summary>
    /// Shared by all instances and filled once by the static constructor with a single named
    /// palette entry.
    /// </summary>
    private static Registry2<CssValue3> registry;
    static ColorRegistry()
    {
        registry = new Registry2<CssValue3>();
        registry.fauj(StringDecoder2.GetString(1580409475), ValueCatalog.Palette.agaj);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378487);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Color;
    }

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afme;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return registry;
    }

}

sealed class NamedOperand : ValueParserBase
{
    private readonly String keyName;

    public NamedOperand(String name)
    {
        keyName = name;
    }

    public override String GetKeyName()
    {
        return keyName;
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ColorList;
    }

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList();
    }

    /// <summary>
    /// Reads a chain of measurements, moving on with Floor() until it returns null. Entries of kind
    /// 0 are skipped, kinds 35 and 36 are parsed from their label by ColorParser, and any other
    /// kind is computed by the base class. The do-while reads the first measurement before any null
    /// check, so the argument must not be null.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        List<CssValue3> list = new List<CssValue3>();
        do
        {
            short kind = measurement.GetInt16();
            if (kind != 0)
            {
                switch (kind)
                {
                    case 35:
                        list.Add(ColorParser.eknl(measurement.GetLabel()));
                        break;
                    case 36:
                        list.Add(ColorParser.eknk(measurement.GetLabel()));
                        break;
                    default:
                        list.Add(base.ComputeValue(measurement, engine));
                        break;
                }
            }
            measurement = measurement.Floor();
        } while (measurement != null);
        return new CssValueList(list);
    }
}

sealed class CssStyleRule : CssRuleBase, ICssStyleRule, ICssRule
{
    private ElementList2 selector;
    private CssStyleDeclaration style;

    /// <summary>
    /// The declaration block is created here with this rule as its parent, so Style is available at
    /// once; the selector stays null until SetSelector runs.
    /// </summary>
    public CssStyleRule(CssParent parent, ICssRule parentRule) : base(parent, parentRule, 1)
    {
        this.style = new ChildRule(this);
    }

    internal ElementList2 GetSelector()
    {
        return this.selector;
    }

    internal void SetSelector(ElementList2 value)
    {
        this.selector = value;
    }

    /// <summary>
    /// Reading serializes the whole rule, but writing replaces only the declaration block and
    /// leaves the selector unchanged.
    /// </summary>
    public override String CSSText
    {
        get
        {
            return StyleSerializer.Serialize((ICssRule)this);
        }
        set
        {
            this.style.CSSText = value;
        }
    }

    /// <summary>
    /// Requires SetSelector to have been called first.
    /// </summary>
    public String SelectorText
    {
        get
        {
            return this.selector.ToText();
        }
    }

    public ICssStyleDeclaration Style
    {
        get
        {
            return this.style;
        }
    }

    public override Type __n3f812deee7c3ee41e296e983()
    {
        return typeof (ICssStyleRule);
    }
}

sealed class DecimalText : ModelBase
{
    /// <summary>
    /// Starts with the decoded fallback string as the key and is active but not enabled.
    /// </summary>
    public DecimalText(String text, ReportElement element)
    {
        this.eqwd = text;
        this.target = element;
        this.key = StringDecoder2.GetString(1580726572);
        this.isActive = true;
        this.isEnabled = false;
    }

    /// <summary>
    /// A text equal to a specific decoded marker is first replaced by an attribute value read from
    /// the target's context. The text is then parsed as a decimal only to check that it is valid:
    /// on success the trimmed text is stored, and on any failure the fallback string is stored
    /// instead. A null text converts to 0, then fails at Trim, so it also ends in the fallback.
    /// </summary>
    public override void __nb8defe3c7382b964bf469f5e()
    {
        if (this.eqwd.Equals(StringDecoder2.GetString(1580722336)))
        {
            this.eqwd = MarkupLoader.GetAttributeValue(this.target.context, StringDecoder2.GetString(1580691674));
        }
        try
        {
            Convert.ToDecimal(this.eqwd);
            this.eqwe = this.eqwd.Trim();
        }
        catch (Exception)
        {
            this.eqwe = StringDecoder2.GetString(1580726572);
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}

static class NamePairs
{
    /// <summary>
    /// Two name pairs; the first maps a name to itself.
    /// </summary>
    public static readonly NamePair3[] Pairs = {
                                             new NamePair3(StringDecoder2.GetString(1580377366), StringDecoder2.GetString(1580377366)),
                                             new NamePair3(StringDecoder2.GetString(1581071477), StringDecoder2.GetString(1579471444))
                                         };
}

sealed class ClusterSeparation<T0> : IProjector<T0>
{
    private readonly IDistanceMetric<T0> metric;

    public ClusterSeparation(IDistanceMetric<T0> distanceMetric)
    {
        this.metric = distanceMetric;
    }

    public IDistanceMetric<T0> GetResult()
    {
        return this.metric;
    }

    /// <summary>
    /// Divides the smallest distance between items of different clusters by the largest distance
    /// between two items of the same cluster, so larger values mean tighter, better-separated
    /// clusters. With fewer than two clusters no comparison between clusters exists, so NaN is
    /// returned.
    /// </summary>
    public double Measure(WeightedList<T0> clusters)
    {
        if (clusters.Count() < 2)
        {
            return double.NaN;
        }
        double min = double.MaxValue;
        double max = double.MinValue;
        for (int i1 = 0; i1 < clusters.Count(); i1++)
        {
            Rope<T0> y1 = clusters[i1];
            for (int i = 0; i < y1.GetCount(); i++)
            {
                T0 item = y1[i];
                // Starting at i + 1 compares each pair inside a cluster only once.
                for (int j1 = i + 1; j1 < y1.GetCount(); j1++)
                {
                    max = Math.Max(max, this.GetResult().Distance(item, y1[j1]));
                }
                // Only clusters after the current one are compared, so each pair of clusters is
                // measured once.
                for (int j2 = i1 + 1; j2 < clusters.Count(); j2++)
                {
                    foreach (T0 other in clusters[j2])
                    {
                        min = Math.Min(min, this.GetResult().Distance(item, other));
                    }
                }
            }
        }
        return min/max;
    }
}
