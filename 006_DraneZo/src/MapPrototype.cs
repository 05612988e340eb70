sealed partial class MapPrototype : BaseNode
{
    /// <summary>
    /// Prototype for map-like objects. The constructor creates an ExpressionFunctions for this
    /// prototype and keeps it in innerNode, then builds two cells: one holding 0 and one holding
    /// that functions object. InitializeMembers registers GroupBy with two declared arguments and a
    /// species getter that returns its receiver. GroupBy groups the first argument by the callback
    /// through PageQuery.GroupBy, constructs a new ExpressionTarget from the current frame's map
    /// prototype and copies each group into it with Set.
    /// </summary>
    internal MapPrototype(Context context, ExecutionAgent agent, ArrayFunctions functions, FunctionLibrary2 library) : base(context,agent,ProtoName)
    {
        owner = functions;
        SetFunctions(new ExpressionFunctions(context, agent, this, library));
        startBuffer = new CellValue((Value)0, BindingMode.HasValue);
        // SetFunctions must run before this line, because GetFunctions reads innerNode to fill the
        // second cell.
        endBuffer = new CellValue((Value)GetFunctions(), BindingMode.Hidden | BindingMode.Enumerable | BindingMode.Writable);
    }

    static
    MapPrototype ()
    {
        ProtoName = new StringValue2(StringTable.Get(620525667));
    }

    ExpressionFunctions
    GetFunctions () =>
    innerNode;

    void
    SetFunctions (ExpressionFunctions functions) =>
    innerNode = functions;

    override protected void
    InitializeMembers ()
    {
        BindingTable table = new BindingTable(1, false);

        table[(PropertyKey)StringTable.Get(620521757)] = new CellValue((Value)new NativeFunction(GetRealm(), StringTable.Get(620521757), new
                                                    System.Func<Value, Value[], Value>(GroupBy), 2, BindingMode.HasValue), BindingMode.HasValue | BindingMode.Configurable);

        DefineProperties(table);

        AttributeList symbols = new AttributeList(1);

        symbols[AttributeKeys.Species] = new PropertyDescriptor((Value)new NativeFunction(Globals, StringTable.Get(620531033), new
                                           System.Func<Value, Value[], Value>(GetSpecies), 0, BindingMode.HasValue), Value.Undefined, BindingMode.HasValue);

        DefineSymbolProperties(symbols);
    }

    static Value
    GetSpecies (Value thisValue, Value[] args)
    {
        // The getter returns whatever object it is read from, so the species is that object
        // itself.
        return thisValue;
    }

    static FunctionObject
    GetFrameFunctions (Frame frame)
    {
        ExpressionFunctions functions = frame.GetMapPrototype().GetFunctions();
        return functions;
    }

    static ExpressionTarget
    CreateTarget (Context context, ExecutionAgent agent, object state)
    {
        ExpressionTarget target = new ExpressionTarget(context, agent);
        return target;
    }

    Value
    GroupBy (Value thisValue, Value[] args)
    {
        Value items = ArgumentHelper.GetArgument(args, 0);
        Value callback = ArgumentHelper.GetArgument(args, 1);
        System.Collections.Generic.Dictionary<Value, PageSlot> groups = PageQuery.GroupBy(Globals, engine, items, callback, true);
        // The result's type comes from the current frame's map prototype rather than from
        // thisValue, and the cast requires Construct to yield an ExpressionTarget.
        ExpressionTarget map = (ExpressionTarget)FunctionObject.Construct(engine.GetCurrentFrame().GetMapPrototype(), null, null);

        foreach (System.Collections.Generic.KeyValuePair<Value, PageSlot> group in groups)
            map.Set(group.Key, group.Value);

        return map;
    }
}
