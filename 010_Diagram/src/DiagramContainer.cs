/*
 * Holds the data for one diagram rule: shapes, styles, shape nodes, a string property map and a
 * block kind. AddShape and AddStyle search their lists linearly first, so no label (or label pair)
 * is added twice. Validate passes this container and the target diagram to
 * DiagramBuilder.RenderDiagram.
 */
using System.Collections.Generic;
internal sealed class DiagramContainer : DiagramRuleBase
{
    private BlockKind2 blockKind;
    private List<ShapeInfo> shapes = new List<ShapeInfo>();
    private List<StyleSnapshot> styles = new List<StyleSnapshot>();
    private List<ShapeNode> shapeNodes = new List<ShapeNode>();
    private Dictionary<string, string> properties = new Dictionary<string, string>();
    public DiagramContainer()
    {
    }
    public override ItemKind GetRuleKind()
    {
        return ItemKind.Diagram;
    }
    public List<ShapeNode> GetShapeNodes()
    {
        return shapeNodes;
    }
    public void SetShapeNodes(List<ShapeNode> value)
    {
        shapeNodes = value;
    }
    public Dictionary<string, string> GetProperties()
    {
        return properties;
    }
    public void SetProperties(Dictionary<string, string> value)
    {
        properties = value;
    }
    public BlockKind2 GetBlockKind()
    {
        return blockKind;
    }
    public void SetBlockKind(BlockKind2 value)
    {
        blockKind = value;
    }
    public List<ShapeInfo> GetShapes()
    {
        return shapes;
    }
    public List<StyleSnapshot> GetStyles()
    {
        return styles;
    }
    /// <summary>
    /// Returns the first shape whose label equals the given one, or null. The scan is linear, so
    /// adding n shapes costs O(n²) label comparisons in total.
    /// </summary>
    internal ShapeInfo FindShape(string label)
    {
        ShapeInfo found = null;
        foreach (ShapeInfo shape in shapes)
        {
            if (shape.GetLabel().Equals(label))
            {
                found = shape;
                break;
            }
        }

        return found;
    }
    /// <summary>
    /// There is no range check, so an index outside 0..Count-1 throws ArgumentOutOfRangeException
    /// from the list.
    /// </summary>
    internal ShapeInfo GetShape(int index)
    {
        return GetShapes()[index];
    }
    /// <summary>
    /// Both labels must match in order, so a style with primary "A" and secondary "B" is not found
    /// by FindStyle("B", "A").
    /// </summary>
    internal StyleSnapshot FindStyle(string primaryLabel, string secondaryLabel)
    {
        StyleSnapshot found = null;
        foreach (StyleSnapshot style in styles)
        {
            if (style.GetPrimary().GetLabel().Equals(primaryLabel) && style.GetSecondary().GetLabel().Equals(secondaryLabel))
            {
                found = style;
                break;
            }
        }

        return found;
    }
    /// <summary>
    /// A shape whose label is already present is dropped without notice, so the first shape added
    /// under a label wins.
    /// </summary>
    internal void AddShape(ShapeInfo shape)
    {
        if (FindShape(shape.GetLabel()) == null)
        {
            shapes.Add(shape);
        }
    }
    internal void AddStyle(StyleSnapshot style)
    {
        if (FindStyle(style.GetPrimary().GetLabel(), style.GetSecondary().GetLabel()) == null)
        {
            styles.Add(style);
        }
    }
    public override void Validate(Aspose.Diagram.Diagram diagram)
    {
        DiagramBuilder.RenderDiagram(this, diagram);
    }
}
