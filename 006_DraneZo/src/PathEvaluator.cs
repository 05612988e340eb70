using System;

/// <summary>
/// Provides a base class for evaluators that build path values for a page.
/// </summary>
internal abstract class PathEvaluator : IByteCursor
{
    /// <summary>
    /// The fallback cursor.
    /// </summary>
    protected IByteCursor fallback;

    /// <summary>
    /// The evaluation handler.
    /// </summary>
    protected EvaluationHandler handler;

    /// <summary>
    /// The arguments.
    /// </summary>
    protected object[] arguments;

    /// <summary>
    /// The context.
    /// </summary>
    protected object context;

    /// <summary>
    /// The options.
    /// </summary>
    protected IBox4 options;

    /// <summary>
    /// The target matrix.
    /// </summary>
    protected IMatrix target;

    protected double[] values;

    /// <summary>
    /// Initializes a new instance of the <see cref="PathEvaluator"/> class.
    /// </summary>
    /// <param name="handler">The handler.</param>
    /// <param name="arguments">The arguments.</param>
    /// <param name="context">The context.</param>
    /// <param name="options">The options.</param>
    /// <param name="values">The values.</param>
    /// <param name="fallback">The fallback.</param>
    /// <param name="target">The target.</param>
    /// <exception cref="System.ArgumentNullException">
    /// handler
    /// or
    /// arguments
    /// or
    /// target
    /// or
    /// options
    /// or
    /// context.
    /// </exception>
    public PathEvaluator(EvaluationHandler handler, object[] arguments, object context, IBox4 options, double[] values, IByteCursor fallback, IMatrix target)
    {
        // Every input except values and fallback is required; those two may be null.
        if (handler == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581116280));
        if (arguments == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581116173));
        if (target == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581116166));
        if (options == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581116187));
        if (context == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581116204));

        this.handler = handler;
        this.arguments = arguments;
        this.context = context;
        this.options = options;
        this.target = target;
        this.values = values;
        this.fallback = fallback;
    }

    /// <summary>
    /// Evaluates the handler at the specified point.
    /// </summary>
    public IByteCursor EvaluateAt(double x, double y) => this.handler(x, y, this.arguments, this.context);

    /// <summary>
    /// Combines the page transforms with the specified transform.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="transform">The transform.</param>
    /// <param name="flag">Selects which page transform is applied.</param>
    /// <returns>The combined transform.</returns>
    public static IMatrix BuildPathValue(IPageContext2 page, IMatrix transform, bool flag)
    {
        IMatrix result;

        // With no resources the page is cast to GraphicsRenderer2; a page of another type causes a
        // null dereference here.
        if (page.Resources() == default)
        {
            // The flip transform is cloned so multiplying does not change the page's own matrix.
            result = (page as GraphicsRenderer2).FlipTransform.Clone();
            // When flag is set the page transform is the base transform or, if that check holds,
            // the top of the transform stack; otherwise it is a clone of the page matrix.
            if (flag && !page.__ne9ceac9640246c4a1f0fa180().__nc3e8b6429fc26b7abb14d5ad())
                result.Multiply((page as GraphicsRenderer2).BaseTransform);
            else if (!flag)
            {
                var item = page.__ne9ceac9640246c4a1f0fa180().__na0ef88c7ca4db1dd46be65a3().Clone();
                result.Multiply(item);
            }
            else
                result.Multiply(page.TransformStack().Peek());

            // The caller's transform is always applied last, after the page transform.
            result.Multiply(transform);
        }
        else
        {
            // With resources present the result starts from a new style and no flip transform is
            // applied.
            result = ObjectFactory6.CreateStyle(default(RenderFlags2));

            if (!flag)
            {
                var matrix = page.__ne9ceac9640246c4a1f0fa180().__na0ef88c7ca4db1dd46be65a3();
                // The matrix is rebuilt component by component into a new style instead of being
                // multiplied directly.
                var item = ObjectFactory6.CreateStyleFromBounds(matrix.__n7dda3dacf7fd34948a623423(), matrix.GetM12(),
                    matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(),
                    matrix.GetOffsetY(), default(RenderFlags2));
                result.Multiply(item);
            }
            else if (page.__ne9ceac9640246c4a1f0fa180().__nc3e8b6429fc26b7abb14d5ad())
            {
                var matrix = page.TransformStack().Peek();
                var item = ObjectFactory6.CreateStyleFromBounds(matrix.__n7dda3dacf7fd34948a623423(), matrix.GetM12(),
                    matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(),
                    matrix.GetOffsetY(), default(RenderFlags2));
                result.Multiply(item);
            }

            result.Multiply(transform);
        }

        return result;
    }

    /// <summary>
    /// Builds a rectangular path covering the page.
    /// </summary>
    /// <param name="page">The page.</param>
    protected GraphicsPathBuilder2 MakeFloatPoint(IPageContext2 page)
    {
        var start = new GraphicsPathBuilder2();
        start.MoveTo(0, 0);
        start.LineTo(0, page.Height());

        // wall refers to the same builder, so the four points form one path: (0,0), (0,H), (W,H),
        // (W,0).
        var wall = start;
        wall.LineTo(page.Width(), page.Height());
        wall.LineTo(page.Width(), 0);

        return start;
    }

    /// <summary>
    /// Builds a rectangular path shape covering the page.
    /// </summary>
    /// <param name="page">The page.</param>
    protected PathShape2 MakeDoublePoint(IPageContext2 page)
    {
        var start = new PathShape2();
        start.MoveTo(0, 0);
        start.LineTo(0, page.Height());

        // As above, wall and start are the same object, so all lines land on the returned shape.
        var wall = start;
        wall.LineTo(page.Width(), page.Height());
        wall.LineTo(page.Width(), 0);

        return start;
    }

    /// <summary>
    /// Gets the mode.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public byte __n09604e69bdee1318ac738ce8() => mode;

    /// <summary>
    /// Sets the mode.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void SetMode(byte value) => mode = value;

    private byte mode = 0;

    /// <summary>
    /// Gets this instance as an object.
    /// </summary>
    public object AsObject() => this;

    /// <summary>
    /// Evaluates this instance for the specified page.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="time">The time.</param>
    /// <param name="flag">The flag.</param>
    /// <param name="flags">The render flags.</param>
    /// <returns>The result.</returns>
    public abstract ITransaction Evaluate(IPageContext2 page, double time, bool flag, RenderFlags2? flags);
    public abstract IByteCursor Duplicate();
}
