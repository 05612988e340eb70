/// <summary>
/// Wraps a two-parameter delegate as a native function object in the given context's realm, using
/// the realm's intrinsic function prototype. When the function is called, Evaluate converts up to
/// two script arguments to CLR objects, casts them to T0 and T1, invokes the delegate, and casts
/// its return value back to Value2.
/// </summary>
internal sealed class CombinedFunction<T0, T1, T2> : ActionBase4
{
    private readonly System.Func<T0, T1, T2> function;
    public CombinedFunction(System.Func<T0, T1, T2> function, ExecutionContext context) : base(context, context.GetRealm(), new PooledString(StringTable5.Lookup(-845003345)), ActionFlags.Native, BuiltinType.Function)
    {
        this.function = function;
        SetPrototype(context.GetRealm().GetIntrinsics().GetFunction().GetPrototypeObject());
    }
    public override Value2 Evaluate(Value2 thisValue, Value2[] arguments)
    {
        // At most two arguments are ever converted. Extra arguments are ignored, and missing
        // values stay null.
        int count = System.Math.Min(2, arguments.Length);
        object[] values = new object[2];
        for (int index = 0; index < count; index++) { values[index] = arguments[index].ToObject(); }
        // If T0 or T1 is a value type, a missing argument leaves null in its slot and the unboxing
        // cast throws. A return value that is not a Value2 fails the cast.
        return (Value2)(object)function.Invoke((T0)values[0], (T1)values[1]);
    }
}
