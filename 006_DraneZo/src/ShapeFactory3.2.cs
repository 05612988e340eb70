/// <summary>
/// Turns a function node into a closure, taking the generator, async or ordinary path from the
/// CallBuilder's kind. Each path takes the module scope and private scope from the execution
/// context. When the name (empty if CallBuilder has none) is not blank, it first creates a new
/// scope over the module scope with an uninitialized binding for that name, closes over it, and
/// assigns the new function to that binding only after creation. Ordinary closures use the plain
/// function prototype and become constructors; async ones use the async prototype. Generators also
/// turn strict in a strict context and get a writable prototype object.
/// </summary>
internal sealed class ShapeFactory3 : Evaluator
{
    private readonly CallBuilder function;

    public ShapeFactory3(FunctionNode a) : base(a)
    {
        function = new CallBuilder(a);
    }

    protected override object CreateObject(PageContext2 a) => CreateElement(a);

    public override Value2 CreateElement(PageContext2 a)
    {
        string b = function.Name ?? string.Empty;
        Invocation2 c;
        if (!function.Kind.IsGenerator())
        {
            c = function.Kind.IsAsync() ? CreateAsync(a, b) : CreateOrdinary(a, b);
        }
        else
        {
            c = CreateGenerator(a, b);
        }

        return c;
    }

    private Invocation2 CreateOrdinary(PageContext2 a, string b)
    {
        ExecutionContext d = a.document;
        ModuleInfo j = d.GetModule();
        ValueBase2 g = j.Scope;
        Writer2 c = null;
        if (!string.IsNullOrWhiteSpace(b))
        {
            c = TypeResolver.CreateScope(d, d.GetModule().Scope, false);
            c.InitializeBinding((AttributeName2)b, false);
        }

        BindingTable h = j.PrivateScope;
        ActionFlags i = function.IsStrict() ? ActionFlags.Strict : ActionFlags.Global;
        CallTarget f = d.GetRealm().GetTarget();
        Invocation2 e = f.GetFunctions().CreateClosure(f.GetFunctions().GetPrototype(), function, i, c ?? g, h);
        if (b != null)
        {
            e.SetFunctionName((Value2)b, null, false);
        }

        e.MakeConstructor(true, null);
        if (c != null)
        {
            c.SetBindingValue((AttributeName2)b, e);
        }

        return e;
    }

    private Invocation2 CreateAsync(PageContext2 a, string b)
    {
        ExecutionContext d = a.document;
        ModuleInfo j = d.GetModule();
        ValueBase2 g = j.Scope;
        Writer2 c = null;
        if (!string.IsNullOrWhiteSpace(b))
        {
            c = TypeResolver.CreateScope(d, d.GetModule().Scope, false);
            c.InitializeBinding((AttributeName2)b, false);
        }

        BindingTable h = j.PrivateScope;
        ActionFlags i = function.IsStrict() ? ActionFlags.Strict : ActionFlags.Global;
        CallTarget f = d.GetRealm().GetTarget();
        Invocation2 e = f.GetFunctions().CreateClosure(f.GetAsyncFunctions().GetPrototype(), function, i, c ?? g, h);
        e.SetFunctionName((Value2)(b ?? string.Empty), null, false);
        if (c != null)
        {
            c.SetBindingValue((AttributeName2)b, e);
        }

        return e;
    }

    private Invocation2 CreateGenerator(PageContext2 a, string b)
    {
        ExecutionContext c = a.document;
        ModuleInfo k = c.GetModule();
        ValueBase2 g = k.Scope;
        Writer2 d = null;
        if (!string.IsNullOrWhiteSpace(b))
        {
            d = TypeResolver.CreateScope(c, c.GetModule().Scope, false);
            d.InitializeBinding((AttributeName2)b, false);
        }

        BindingTable h = k.PrivateScope;
        ActionFlags i = function.IsStrict() || c.IsStrict ? ActionFlags.Strict : ActionFlags.Global;
        CallTarget f = c.GetRealm().GetTarget();
        Invocation2 e = f.GetFunctions().CreateClosure(f.GetGeneratorFunctions().GetPrototype(), function, i, d ?? g, h);
        if (b != null)
        {
            e.SetFunctionName((Value2)b, null, false);
        }

        ObjectValue j = ArgumentNode.CreateObject(c, f.GetGeneratorFunctions().GetPrototype().GetPrototypeObject());
        e.DefineProperty(Default2.Prototype, new FlaggedValue(j, Mode5.Writable));
        if (d != null)
        {
            d.SetBindingValue((AttributeName2)b, e);
        }

        return e;
    }
}
