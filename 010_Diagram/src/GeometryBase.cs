using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Shape with a name, style, transform list and offset. It starts with a ShapeStyle, an empty list
/// and a zero offset.
/// </summary>
internal abstract class GeometryBase : IShapeInfo
{
    /// <summary>
    /// 名称。
    /// </summary>
    private string name;

    /// <summary>
    /// 样式。
    /// </summary>
    private IDrawingStyle style;

    /// <summary>
    /// 变换列表。
    /// </summary>
    private System.Collections.Generic.List<IBoundsProvider> transforms;

    /// <summary>
    /// 形状偏移量。
    /// </summary>
    private PointF offset;

    /// <summary>
    /// 构造函数。
    /// </summary>
    public GeometryBase()
    {
        style = new ShapeStyle();
        transforms = new System.Collections.Generic.List<IBoundsProvider>();
        offset = new PointF(0, 0);
    }

    /// <summary>
    /// 获取形状类型。
    /// </summary>
    public abstract GeometryKind GetBorder();
    /// <summary>
    /// 获取边界。
    /// </summary>
    public abstract RectangleF GetBounds();
    /// <summary>
    /// 获取名称。
    /// </summary>
    public string Name() {
        return name;
    }

    public void Name(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// 获取样式。
    /// </summary>
    public IDrawingStyle GetStyle() {
        return style;
    }

    /// <summary>
    /// 设置样式。
    /// </summary>
    public void Style(IDrawingStyle style)
    {
        this.style = style;
    }

    /// <summary>
    /// 获取变换列表。
    /// </summary>
    public System.Collections.Generic.List<IBoundsProvider> GetItems() {
        // Returns the live list, so edits to it change later transforms.
        return transforms;
    }

    /// <summary>
    /// 设置变换列表。
    /// </summary>
    public void Transforms(System.Collections.Generic.List<IBoundsProvider> transforms)
    {
        // A null list makes both transform methods throw.
        this.transforms = transforms;
    }

    /// <summary>
    /// 获取形状偏移。
    /// </summary>
    public PointF GetOrigin() {
        return offset;
    }

    /// <summary>
    /// 设置形状偏移。
    /// </summary>
    public void Offset(PointF offset)
    {
        this.offset = offset;
    }

    /// <summary>
    /// 应用变换。
    /// </summary>
    /// <param name="rect">矩形。</param>
    protected RectangleF TransformBounds(RectangleF rect)
    {
        // Transforms run in list order and the offset is added last. Example: rect (1,1) with no
        // transforms and offset (10,5) gives (11,6), same size.
        RectangleF res = rect;
        foreach (IBoundsProvider shapeTransform in transforms)
        {
            res = shapeTransform.TransformRectangle(res);
        }
        res.X = res.X + offset.X;
        res.Y = res.Y + offset.Y;
        return res;
    }

    /// <summary>
    /// 应用变换。
    /// </summary>
    /// <param name="point">点。</param>
    public PointF TransformPoint(PointF point)
    {
        PointF res = point;
        foreach (IBoundsProvider shapeTransform in transforms)
        {
            res = shapeTransform.TransformPoint(res);
        }
        res.X = res.X + offset.X;
        res.Y = res.Y + offset.Y;
        return res;
    }
}
