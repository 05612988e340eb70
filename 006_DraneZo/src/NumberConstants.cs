/*
 * Sets up the Number constructor object, its prototype and the helpers it exposes. The instance
 * constructor builds a NumberPrototype2 that is handed this object, stores it through
 * SetPrototype, and reads it back through GetSourceRef for a bound cell and for each wrapper made
 * by CreateWrapper. The four test functions share one pattern: they read the first argument,
 * answer false unless it is already a ValueFactory, and then inspect its double field eres.
 */
using System;
using System.Collections.Generic;

// Number constructor: constants, number tests and conversion of the call argument.
internal sealed partial class NumberConstants : BaseNode
{
    /// <summary>
    /// Runs after the static constructor, so csot is already set when it is passed to the base
    /// constructor.
    /// </summary>
    public NumberConstants(Context a, ExecutionAgent b, ArrayFunctions c, FunctionLibrary2 d)
        : base(a, b, csot)
    {
        owner = c;
        // The prototype must be stored before endBuffer is built below, because that cell reads it
        // back through GetSourceRef.
        SetPrototype(new NumberPrototype2(a, b, this, d));
        startBuffer = new CellValue((Value)ValueFactory.erfc, BindingMode.Configurable);
        endBuffer = new CellValue((Value)GetSourceRef(), BindingMode.AllForbidden);
    }

    static NumberConstants()
    {
        csot = new StringValue2(StringTable.foup(619424314));
    }

    protected override void RegisterConstants()
    {
        // Receives fourteen entries: eight fixed values bound with BindingMode.AllForbidden, then
        // six native functions bound with three explicit flags (true, false, true).
        BindingTable a = new BindingTable(15, false);
        a[(PropertyKey)StringTable.foup(618863319)] = new CellValue(new CellValue((Value)double.MaxValue, BindingMode.AllForbidden));
        // double.Epsilon is the smallest positive subnormal double, about 4.9E-324, not the gap
        // between 1 and the next double, which is the value set four entries below.
        a[(PropertyKey)StringTable.foup(618863271)] = new CellValue(new CellValue((Value)double.Epsilon, BindingMode.AllForbidden));
        a[(PropertyKey)StringTable.foup(618870643)] = new CellValue(new CellValue((Value)double.NaN, BindingMode.AllForbidden));
        a[(PropertyKey)StringTable.foup(618870659)] = new CellValue(new CellValue((Value)double.NegativeInfinity, BindingMode.AllForbidden));
        a[(PropertyKey)StringTable.foup(618870635)] = new CellValue(new CellValue((Value)double.PositiveInfinity, BindingMode.AllForbidden));
        // 2.220446049250313E-16 equals 2^-52, the distance from 1.0 to the next larger double.
        a[(PropertyKey)StringTable.foup(620517326)] = new CellValue(new CellValue((Value)2.220446049250313E-16, BindingMode.AllForbidden));
        // 9007199254740991 is 2^53 - 1, the largest integer n for which n and n + 1 are both exact
        // doubles; IsSafeInteger checks against the same bound.
        a[(PropertyKey)StringTable.foup(620517340)] = new CellValue(new CellValue((Value)(-9007199254740991L), BindingMode.AllForbidden));
        a[(PropertyKey)StringTable.foup(620517283)] = new CellValue(new CellValue((Value)9007199254740991L, BindingMode.AllForbidden));
        a[(PropertyKey)StringTable.foup(618870104)] = new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(618870104), IsFinite, 1, BindingMode.Configurable), new global::System.Nullable<bool>(true), new global::System.Nullable<bool>(false), new global::System.Nullable<bool>(true));
        a[(PropertyKey)StringTable.foup(620517258)] = new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(620517258), IsInteger, 1, BindingMode.Configurable), new global::System.Nullable<bool>(true), new global::System.Nullable<bool>(false), new global::System.Nullable<bool>(true));
        a[(PropertyKey)StringTable.foup(618870092)] = new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(618870092), IsNaN, 1, BindingMode.Configurable), new global::System.Nullable<bool>(true), new global::System.Nullable<bool>(false), new global::System.Nullable<bool>(true));
        a[(PropertyKey)StringTable.foup(620517274)] = new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(620517274), IsSafeInteger, 1, BindingMode.Configurable), new global::System.Nullable<bool>(true), new global::System.Nullable<bool>(false), new global::System.Nullable<bool>(true));
        a[(PropertyKey)StringTable.foup(618870139)] = new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(618870139), bbq.aoej, 0, BindingMode.Configurable), new global::System.Nullable<bool>(true), new global::System.Nullable<bool>(false), new global::System.Nullable<bool>(true));
        a[(PropertyKey)StringTable.foup(618870124)] = new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(618870124), bbq.aoei, 0, BindingMode.Configurable), new global::System.Nullable<bool>(true), new global::System.Nullable<bool>(false), new global::System.Nullable<bool>(true));
        // The filled table is handed to hkxx in a single call after all fourteen entries are set.
        hkxx(a);
    }

    /// <summary>
    /// Does no conversion, so an argument that is not already a ValueFactory yields false. For
    /// example, Infinity or NaN gives BoolResults.bolu, while 3.5 gives BoolResults.bolv.
    /// </summary>
    private static Value IsFinite(Value a, Value[] b)
    {
        ValueFactory m = ArgumentHelper.eyqe(b, 0) as ValueFactory;
        if (m == null) return (Value)false;
        if (!double.IsInfinity(m.eres) && !double.IsNaN(m.eres))
            return BoolResults.bolv;
        return BoolResults.bolu;
    }

    private static Value IsInteger(Value a, Value[] b)
    {
        ValueFactory m = ArgumentHelper.eyqe(b, 0) as ValueFactory;
        if (m == null) return (Value)false;
        if (double.IsInfinity(m.eres) || double.IsNaN(m.eres))
            return BoolResults.bolu;
        // The value counts as an integer when NumberMath.asgb returns exactly the same double; the
        // infinity and NaN cases are answered before this comparison.
        return (Value)(NumberMath.asgb((Value)m) == m.eres);
    }

    private static Value IsNaN(Value a, Value[] b)
    {
        ValueFactory m = ArgumentHelper.eyqe(b, 0) as ValueFactory;
        if (m == null) return (Value)false;
        return (Value)double.IsNaN(m.eres);
    }

    private static Value IsSafeInteger(Value a, Value[] b)
    {
        ValueFactory m = ArgumentHelper.eyqe(b, 0) as ValueFactory;
        if (m == null) return (Value)false;
        if (double.IsInfinity(m.eres) || double.IsNaN(m.eres))
            return BoolResults.bolu;
        double n = NumberMath.asgb((Value)m);
        if (n != m.eres) return (Value)false;
        // Abs makes the bound symmetric: -9007199254740991 passes, while 9007199254740992, which
        // is 2^53, is one past the limit and returns false.
        return (Value)(System.Math.Abs(n) <= 9_007_199_254_740_991d);
    }

    // Called as a function: converts the first argument to a number.
    public override Value Evaluate(Value a, Value[] b)
    {
        return ConvertArgument(b);
    }

    // Converts the first argument, or yields the default number when there is none.
    private static ValueFactory ConvertArgument(Value[] a)
    {
        // With an empty argument array the default ValueFactory.erfb is returned untouched;
        // arguments after the first are never read.
        ValueFactory result = ValueFactory.erfb;
        if (a.Length > 0)
        {
            Value u = NumberMath.asfu(a[0]);
            // A big-integer result is converted to the nearest double before wrapping, so large
            // values may lose precision.
            if (Comparer.csws(u))
                result = (ValueFactory)(Value)(double)((BigIntegerObject)u).biwj;
            else
                result = (ValueFactory)u;
        }
        return result;
    }

    internal NumberPrototype2 GetSourceRef()
    {
        return csou;
    }

    private void SetPrototype(NumberPrototype2 a)
    {
        csou = a;
    }

    // Wraps a number in an object that uses this constructor's prototype.
    public NumberWrapper CreateWrapper(ValueFactory a)
    {
        NumberWrapper it = new NumberWrapper(hkxo(), a);
        // Setting owner after construction ties each new wrapper to the prototype held in csou at
        // the time of the call.
        it.owner = GetSourceRef();
        return it;
    }
}
