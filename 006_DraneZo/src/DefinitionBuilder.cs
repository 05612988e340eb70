/// <summary>
/// Supplies the definitions for a set function owned by the given FunctionLibrary2: one binding
/// that exposes the stored ModuleBinder under a table name, and one attribute holding a fixed table
/// string.
/// </summary>
internal sealed class DefinitionBuilder : BaseSetFunction {
    private readonly ModuleBinder _binder;

    public DefinitionBuilder(Context context, ExecutionAgent agent, ModuleBinder binder, FunctionLibrary2 library) : base(context, agent) {
        owner = library;
        _binder = binder;
    }

    protected override void BuildDefinitions() {
        BindingTable table = new BindingTable(2, false);
        // The binding's value is the binder given to the constructor, and its three nullable flags
        // are passed as true, false, true.
        table[(PropertyKey)StringTable.foup(618869798)] = new CellValue((Value)_binder, new System.Nullable<bool>(true), new System.Nullable<bool>(false), new System.Nullable<bool>(true));
        hkxx(table);
        AttributeList attributes = new AttributeList(1);
        attributes[AttributeKeys.edcw] = new CellValue((Value)StringTable.foup(620521120), BindingMode.Fixed);
        hkxy(attributes);
    }
}
