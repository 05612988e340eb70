/// <summary>
/// Creates a named node owned by the given ArrayFunctions, with a new GlobalFunctionsPrototype as
/// its root; the start buffer holds a fixed value and the end buffer a computed binding to that
/// root.
/// </summary>
internal sealed class ComposedDefinition : BaseNode {
    private static readonly StringValue2 s_name;
    private GlobalFunctionsPrototype _rootNode;

    public ComposedDefinition(Context context, ExecutionAgent agent, ArrayFunctions functions, FunctionLibrary2 library) : base(context, agent, s_name) {
        owner = functions;
        // The root must be set before the end buffer is built, because that buffer reads it back
        // through GetRootNode().
        SetRootNode(new GlobalFunctionsPrototype(context, agent, this, library));
        startBuffer = new CellValue((Value)ValueFactory.erfb, BindingMode.Fixed);
        endBuffer = new CellValue((Value)GetRootNode(), BindingMode.Computed);
    }

    static ComposedDefinition() => s_name = new StringValue2(StringTable.foup(620525874));

    internal GlobalFunctionsPrototype GetRootNode() {
        return _rootNode;
    }

    private void SetRootNode(GlobalFunctionsPrototype rootNode) => _rootNode = rootNode;
}
