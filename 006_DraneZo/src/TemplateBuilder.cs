internal sealed partial class TemplateBuilder : BaseNode
{
    internal TemplateBuilder(Context context, ExecutionAgent agent, ArrayFunctions arrayFunctions, FunctionLibrary2 library) : base(context, agent, DefaultStyle)
    {
        // The layout must be set before the secondary marker, which wraps GetLayout(); the layout
        // itself receives this builder as its owner.
        styleSet = arrayFunctions;
        SetLayout(new CollectionFunctions(context, agent, this, library));
        // The primary marker wraps zero, and the secondary marker wraps the layout.
        primaryMarker = new CellValue((Value)0, BindingMode.Primary);
        secondaryMarker = new CellValue((Value)GetLayout(), BindingMode.Secondary);
    }
    /// <summary>
    /// The static constructor sets DefaultStyle before any instance constructor passes it to the
    /// base.
    /// </summary>
    static TemplateBuilder() => DefaultStyle = new StringValue2(StringTable.GetString(620525605));
    internal CollectionFunctions GetLayout()
    {
        CollectionFunctions current = layout;
        return current;
    }
    private void SetLayout(CollectionFunctions value) => layout = value;
    /// <summary>
    /// Reaches through the frame's template builder and returns its layout typed as a
    /// FunctionGroup.
    /// </summary>
    private static FunctionGroup GetFrameLayout(Frame frame)
    {
        CollectionFunctions result = frame.GetTemplate().GetLayout();
        return result;
    }
    /// <summary>
    /// The agent and state are ignored; each call makes a new CollectionValue for the given
    /// context.
    /// </summary>
    private static CollectionValue CreateCollection(Context context, ExecutionAgent agent, object state)
    {
        CollectionValue result = new CollectionValue(context);
        return result;
    }
}
