sealed partial class ArrayPrototype : BaseSetFunction
{
    /// <summary>
    /// Prototype whose native functions act on SetObject receivers. InitializeMembers fills a
    /// five-entry property table and a string-tag symbol. Each function first passes its receiver
    /// through ThisSet, which raises a type error for anything that is not a SetObject. AddItem,
    /// DeleteItem and HasItem read only the first argument and forward it to the set. AddItem hands
    /// back its receiver, while the other two map the set's boolean answer onto the shared
    /// BoolResults values.
    /// </summary>
    internal ArrayPrototype(Context context, ExecutionAgent agent, ModuleBinding binding, FunctionLibrary2 library) : base(context,agent)
    {
        {
            base.owner = library;
        }
        {
            owner = binding;
        }
    }

    override protected void
    InitializeMembers ()
    {
        {
            // The AddItem wrapper is kept in lengthAccessor and is also placed in the table below
            // under the same key, so the field and the property are one function object; the 1 is
            // its declared argument count.
            lengthAccessor = new NativeFunction(GetRealm(), StringTable.Get(619496783), new System.Func<Value, Value[], Value>(AddItem), 1, BindingMode.HasValue);
        }

        {
            BindingTable table = new BindingTable(5, false);

            // This entry holds the number 0 with only HasValue set, so unlike the owner entry it
            // is neither writable nor configurable.
            table[(PropertyKey)StringTable.Get(619620897)] = new CellValue((Value)0, BindingMode.HasValue);

            table[(PropertyKey)StringTable.Get(618869798)] = new CellValue((Value)owner, BindingMode.HasValue | BindingMode.Configurable | BindingMode.Writable);

            table[(PropertyKey)StringTable.Get(619371905)] = new
                                          CellValue((Value)new NativeFunction(GetRealm(), StringTable.Get(619371905), new
                                                    System.Func<Value, Value[], Value>(DeleteItem), 1, BindingMode.HasValue), BindingMode.HasValue | BindingMode.Configurable);

            table[(PropertyKey)StringTable.Get(619496783)] = new CellValue((Value)lengthAccessor, BindingMode.HasValue | BindingMode.Configurable);

            table[(PropertyKey)StringTable.Get(619371883)] = new
                                          CellValue((Value)new NativeFunction(GetRealm(), StringTable.Get(619371883), new
                                                    System.Func<Value, Value[], Value>(HasItem), 1, BindingMode.HasValue), BindingMode.HasValue | BindingMode.Configurable);

            DefineProperties(table);
        }

        {
            AttributeList symbols = new AttributeList(1);

            symbols[AttributeKeys.ToStringTag] = new CellValue((Value)StringTable.Get(620525569), new System.Nullable<bool>(false),
                new System.Nullable<bool>(false), new System.Nullable<bool>(true));

            DefineSymbolProperties(symbols);
        }
    }

    Value
    AddItem (Value thisValue, Value[] args)
    {
        SetObject set = ThisSet(thisValue);
        set.Add(ArgumentHelper.GetArgument(args, 0));
        // Returning the receiver rather than a result lets calls be chained on the same set.
        return thisValue;
    }

    Value
    DeleteItem (Value thisValue, Value[] args)
    {
        SetObject set = ThisSet(thisValue);
        if (set.Delete(ArgumentHelper.GetArgument(args, 0)))
        {
            return BoolResults.True;
        }

        return BoolResults.False;
    }

    Value
    HasItem (Value thisValue, Value[] args)
    {
        SetObject set = ThisSet(thisValue);
        if (set.Has(ArgumentHelper.GetArgument(args, 0)))
        {
            return BoolResults.True;
        }

        return BoolResults.False;
    }

    SetObject
    ThisSet (Value value)
    {
        SetObject set = value as SetObject;
        if (set != null)
        {
            return set;
        }

        // To the compiler ThrowTypeError is an ordinary call, so a return statement must still
        // follow it.
        Logger3.ThrowTypeError(Agent, StringTable.Get(620514971));

        return null;
    }
}
