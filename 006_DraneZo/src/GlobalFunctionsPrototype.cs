sealed partial class GlobalFunctionsPrototype : BaseSetFunction
{
    /// <summary>
    /// Prototype whose InitializeFunctions defines a single table property and a string-tag symbol.
    /// The table property holds the ComposedDefinition passed to this constructor, and the library
    /// is kept as the owner.
    /// </summary>
    public GlobalFunctionsPrototype(Context context, ExecutionAgent agent, ComposedDefinition definition, FunctionLibrary2 library) : base(context, agent)
    {
        owner = library;
        entryValue = definition;
    }

    override protected void
    InitializeFunctions ()
    {
        BindingTable table = new BindingTable(2, false);

        // The value stored here is the same definition object kept in entryValue by the
        // constructor.
        table[(PropertyKey)StringTable.Get(618869798)] = new CellValue((Value)entryValue, new System.Nullable<bool>(true),
            new System.Nullable<bool>(false), new System.Nullable<bool>(true));

        DefineProperties(table);

        AttributeList symbols = new AttributeList(1);

        symbols[AttributeKeys.ToStringTag] = new CellValue((Value)StringTable.Get(620521142), BindingMode.HasValue);

        DefineSymbolProperties(symbols);
    }
}
