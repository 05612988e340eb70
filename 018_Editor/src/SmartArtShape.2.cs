/// <summary>
/// Base for placeholder shapes over Aspose.Slides SmartArt. The constructor reads two placeholder
/// values from the shape, keeps the parent when it is also a SmartArtShape, and then builds
/// Resolver. GetShapeType parses the Auto value as an integer ShapeType and falls back to
/// NotDefined. GetChildNodes climbs SmartArtShape parents to a SmartArtStyler and returns its
/// SmartArt's AllNodes, which is where AddChildNode adds. IsPlainShape holds when the parent is
/// none of the three wrapper kinds. CreateNode picks one of four wrappers from a matching
/// PlatformKind value, or returns null.
/// </summary>
internal abstract class SmartArtShape : PlaceholderShapeBase
{
    private Aspose.Slides.SmartArt.ISmartArtNode node;
    private SmartArtShape parent;

    protected SmartArtShape(ShapeBase2 owner, NodeWrapper wrapper) : base(owner, wrapper)
    {
        this.SetPrimaryPlaceholder(CssSpecialValue.Initial.FindIn(GetShape()));
        SetSecondaryPlaceholder(CssSpecialValue.Inherit.FindIn(GetShape()));
        this.SetParent2(GetParent() as SmartArtShape);
        Resolver = PlaceholderShapeBase.BuildStyleList(this);
    }

    internal Aspose.Slides.SmartArt.ISmartArtNode GetNode()
    {
        return node;
    }

    internal void SetNode(Aspose.Slides.SmartArt.ISmartArtNode a)
    {
        node = a;
    }

    internal SmartArtShape GetParent2()
    {
        return parent;
    }

    private void SetParent2(SmartArtShape a)
    {
        parent = a;
    }

    public Aspose.Slides.ShapeType GetShapeType()
    {
        INamedValue t = CssSpecialValue.Auto.FindIn(GetShape());
        // A missing or unparsable value yields NotDefined.
        int shapeType = (int)Aspose.Slides.ShapeType.NotDefined;     //  Using NotDefined as default value for ShapeType
        if (t == null)
        {
            return (Aspose.Slides.ShapeType)shapeType;
        }
        int parsed;
        if (int.TryParse(t.GetValue(), out parsed))
        {
            shapeType = parsed;
        }
        return (Aspose.Slides.ShapeType)shapeType;
    }

    internal override bool IsPlainShape()
    {
        return !(GetParent() is StyleRuleWrapper) && !(GetParent() is GroupShapeWrapper) && !(GetParent() is SmartArtShape);
    }

    internal virtual Aspose.Slides.SmartArt.ISmartArtNodeCollection GetChildNodes()
    {
        SmartArtStyler smartArt = GetParent() as SmartArtStyler;
        if (smartArt == null)
        {
            return this.GetParent2().GetChildNodes();
        }
        return smartArt.GetSmartArt().AllNodes;
    }

    internal static ISlideTextBinder CreateNode(ShapeBase2 a, Element3 b)
    {
        PlatformKind shape = PlatformKind.FindMatching(b);
        if (shape == null)
        {
            return null;
        }
        string val = shape.GetValue();
        if (val == StringResolver.bsm(-1069100761))
            return new GroupShapeWrapper(a, b);
        if (val == StringResolver.bsm(-1069100927))
            return new SmartArtShapeFormatter(a, b);
        if (val == StringResolver.bsm(-1069100804))
            return new SmartArtNodeShape(a, b);
        if (val == StringResolver.bsm(-1069100837))
            return new SmartArtStyler(a, b);
        return null;
    }

    internal static Aspose.Slides.SmartArt.ISmartArtNode AddChildNode(SmartArtShape a)
    {
        return a.GetChildNodes().AddNode();
    }
}
