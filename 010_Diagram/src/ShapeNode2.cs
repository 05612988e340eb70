/*
 * A layout node that extends BoundingBox with links to a LayoutContext and a TreeNode3, a property
 * map, processed and enabled flags, and position, anchor and point data. It also holds parent and
 * sibling links and several numeric values. Clone3 builds a node with the same context and tree
 * node and copies most other state.
 */
using System.Collections.Generic;
internal sealed class ShapeNode2 : BoundingBox
{
    private LayoutContext context;
    private TreeNode3 treeNode;
    private Dictionary<string, string> properties;
    private bool processed;
    private bool enabled;
    private Point2D position;
    private List<Point2D> points;
    private Point2D anchor;
    private BoundingBox boundingBox;
    private ShapeNode2 parent;
    private ShapeNode2 sibling;
    private double offset;
    private double weight;
    private List<double> values;
    private double minimum;
    private double maximum;
    /// <summary>
    /// Passes nulls to the main constructor, so context and tree node start null while properties
    /// still get an empty dictionary.
    /// </summary>
    public ShapeNode2() : this(null, null, null)
    {
    }
    /// <summary>
    /// Points, bounding box, values, parent and sibling start null, and position and anchor start
    /// as new Point2D objects. The node starts unprocessed and enabled, and offset, weight, minimum
    /// and maximum start at 0.
    /// </summary>
    public ShapeNode2(LayoutContext layoutContext, TreeNode3 node, Dictionary<string, string> nodeProperties)
    {
        SetContext(layoutContext);
        SetTreeNode(node);
        SetProperties(nodeProperties != null ? nodeProperties : new Dictionary<string, string>());
        SetPosition(new Point2D());
        SetAnchor(new Point2D());
        SetProcessed(false);
        SetEnabled(true);
        SetOffset(0.0);
        SetWeight(0.0);
    }
    public LayoutContext GetContext()
    {
        return context;
    }
    public void SetContext(LayoutContext value)
    {
        context = value;
    }
    public TreeNode3 GetTreeNode()
    {
        return treeNode;
    }
    public void SetTreeNode(TreeNode3 value)
    {
        treeNode = value;
    }
    public Dictionary<string, string> GetProperties()
    {
        return properties;
    }
    public void SetProperties(Dictionary<string, string> value)
    {
        properties = value;
    }
    public bool IsProcessed()
    {
        return processed;
    }
    public void SetProcessed(bool value)
    {
        processed = value;
    }
    public bool IsEnabled()
    {
        return enabled;
    }
    public void SetEnabled(bool value)
    {
        enabled = value;
    }
    public Point2D GetPosition()
    {
        return position;
    }
    public void SetPosition(Point2D value)
    {
        position = value;
    }
    public List<Point2D> GetPoints()
    {
        return points;
    }
    public void SetPoints(List<Point2D> value)
    {
        points = value;
    }
    public Point2D GetAnchor()
    {
        return anchor;
    }
    public void SetAnchor(Point2D value)
    {
        anchor = value;
    }
    public BoundingBox GetBoundingBox()
    {
        return boundingBox;
    }
    public void SetBoundingBox(BoundingBox value)
    {
        boundingBox = value;
    }
    public ShapeNode2 GetParent()
    {
        return parent;
    }
    public void SetParent(ShapeNode2 value)
    {
        parent = value;
    }
    public ShapeNode2 GetSibling()
    {
        return sibling;
    }
    public void SetSibling(ShapeNode2 value)
    {
        sibling = value;
    }
    public double GetOffset()
    {
        return offset;
    }
    public void SetOffset(double value)
    {
        offset = value;
    }
    public double GetWeight()
    {
        return weight;
    }
    public void SetWeight(double value)
    {
        weight = value;
    }
    public List<double> GetValues()
    {
        return values;
    }
    public void SetValues(List<double> value)
    {
        values = value;
    }
    public double GetMinimum()
    {
        return minimum;
    }
    public void SetMinimum(double value)
    {
        minimum = value;
    }
    public double GetMaximum()
    {
        return maximum;
    }
    public void SetMaximum(double value)
    {
        maximum = value;
    }
    /// <summary>
    /// The property dictionary and the values list are shared with the original, so a change
    /// through one node shows in the other. Points, position, anchor and bounding box are replaced
    /// by their Clone or Clone2 results.
    /// </summary>
    public ShapeNode2 Clone3()
    {
        // Processed, enabled, parent and sibling are not copied. The copy keeps the constructor's
        // false, true and null values.
        ShapeNode2 copy = new ShapeNode2(GetContext(), GetTreeNode(), GetProperties() != null ? GetProperties() : null);
        if (GetPoints() != null)
        {
            copy.SetPoints(new List<Point2D>());
            foreach (Point2D point in GetPoints())
            {
                (copy.GetPoints()).Add(point.Clone());
            }
        }

        // When the original's position or anchor is null, the copy keeps the new Point2D its
        // constructor made.
        if (GetPosition() != null)
        {
            copy.SetPosition(GetPosition().Clone());
        }

        if (GetAnchor() != null)
        {
            copy.SetAnchor(GetAnchor().Clone());
        }

        if (GetBoundingBox() != null)
        {
            copy.SetBoundingBox(GetBoundingBox().Clone2());
        }

        copy.SetOffset(GetOffset());
        copy.SetValues(GetValues());
        copy.SetWeight(GetWeight());
        // X, Y, Width and Height come from the BoundingBox base, so the copy occupies the same
        // box.
        copy.SetX(GetX());
        copy.SetY(GetY());
        (copy).SetWidth(Width());
        (copy).SetHeight(Height());
        copy.SetMinimum(GetMinimum());
        copy.SetMaximum(GetMaximum());
        return copy;
    }
    public void Refresh()
    {
    }
}
