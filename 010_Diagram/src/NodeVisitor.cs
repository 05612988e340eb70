/// <summary>
/// Base visitor over diagram nodes whose hooks are all empty, except that Visit(ShapeNode) returns
/// true; a subclass overrides only the node types it handles. Most node types have a Visit hook.
/// PageSetup, Drawing2 and ShapeGeometry also have a Leave hook, GeometryPath has begin and end
/// figure hooks, and the two control-point types use Enter. Each hook carries
/// ConditionalWrite(true).
/// </summary>
internal class NodeVisitor
{
    #region Constructors and Destructor

    public NodeVisitor()
    {
    }

    #endregion

    #region Public Methods

    [ConditionalWrite(true)]
    public virtual void Visit(PageSetup node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Leave(PageSetup node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Visit(Drawing2 node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Leave(Drawing2 node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Visit(TextShape node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Visit(ShapeGeometry node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Leave(ShapeGeometry node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void OnBeginFigure(GeometryPath node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void OnEndFigure(GeometryPath node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Visit(PointPath node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Visit(BezierSegment2 node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Visit(EmbeddedImage node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Enter(ControlPoint1 node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Enter(ControlPoint2 node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Visit(ShapeHyperlink node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Visit(ShapeLine node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Visit(CircleShape node)
    {
    }

    [ConditionalWrite(true)]
    public virtual void Visit(ShapeRectangle node)
    {
    }

    /// <summary>
    /// The only hook with a result; it returns true unless a subclass overrides it, and the meaning
    /// of false is left to its caller.
    /// </summary>
    [ConditionalWrite(true)]
    public virtual bool Visit(ShapeNode node)
    {
        return true;
    }

    #endregion
}
