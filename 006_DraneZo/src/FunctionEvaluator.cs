internal sealed partial class FunctionEvaluator : FunctionBase2
{
    /// <summary>
    /// Builds the ComputedCellBinding with this evaluator as its owner and keeps it as the default
    /// table. It then wraps the table and the constant one in value descriptors with fixed binding
    /// flags.
    /// </summary>
    internal FunctionEvaluator(Context6 drawingPage, ContextState pdfResources, FunctionPrototype matrixTransform,
        ModuleBase pdfGraphics) : base(drawingPage, pdfResources, sharedKey)
    {
        SetFunctionTable(new ComputedCellBinding(drawingPage, this, matrixTransform, pdfGraphics));
        defaultTable = GetFunctionTable();
        primaryBinding = new ValueDescriptor(GetFunctionTable(), (BindingFlags2)42);
        secondaryBinding = new ValueDescriptor(CachedNumber.One, (BindingFlags2)16);
    }

    /// <summary>
    /// The static constructor runs before any instance is built, so sharedKey is already set when
    /// the instance constructor passes it to the base.
    /// </summary>
    static FunctionEvaluator()
    {
        sharedKey = new InternedText(StringDecoder2.GetString(1579486727));
    }

    internal ComputedCellBinding GetFunctionTable()
    {
        var result = functionTable;
        return result;
    }

    private void SetFunctionTable(ComputedCellBinding value)
    {
        functionTable = value;
    }

    public override ScriptValue2 ReportError(ScriptValue2 thisValue, ScriptValue2[] arguments)
    {
        // Swaps the arguments and this-value into Evaluate's parameter order and otherwise passes
        // the call through.
        var result = Evaluate(arguments, thisValue);
        return result;
    }

    public override ArrayObject Evaluate(ScriptValue2[] arguments, ScriptValue2 thisValue)
    {
        var result = contextState.GetConfig().GetOverlayBinding()
            .CreateBinding(this, thisValue, FunctionKind.Generator, arguments);
        return result;
    }
}
