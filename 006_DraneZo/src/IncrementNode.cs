/// <summary>
/// Evaluates increment and decrement expressions in prefix and postfix form. The operator, operand
/// and prefix flag are read from the expression on the first Evaluate only. An element operand is
/// updated through its holder binding. When that path does not apply or resolves nothing, the
/// operand is treated as a reference and updated through the execution context. In a sealed context
/// utn.fjua may supply the new value. Otherwise integers and non-integers become DoubleNumber
/// results, and values flagged by gmnl or BigInt become IntegerTerm results.
/// </summary>
internal sealed class IncrementNode : Evaluator
{
    private Evaluator operand;
    private int delta;
    private bool isPrefix;
    private ElementEvaluator elementEvaluator;
    private bool isPlaceholder;
    private bool initialized;

    private void Initialize()
    {
        qeb expression = (qeb)btiz;
        isPrefix = expression.ehyh();
        operand = Evaluator.btje(expression.ehyf());
        if (expression.ehyd() == UnaryOperator.Increment)
        {
            delta = 1;
        }
        else if (expression.ehyd() == UnaryOperator.Decrement)
        {
            delta = -1;
        }
        else
        {
            // Any other operator is reported through Diagnostics2.dxfy and leaves delta at 0.
            Diagnostics2.dxfy((string)null);
        }
        elementEvaluator = operand as ElementEvaluator;
        isPlaceholder = elementEvaluator != null && elementEvaluator.IsPlaceholder();
    }

    protected override object Evaluate(PageContext2 context)
    {
        if (!initialized)
        {
            Initialize();
            initialized = true;
        }
        // A null from the element path, whether there is no element evaluator or resolution
        // failed, falls back to the reference path.
        Value2 result = (elementEvaluator == null) ? null : EvaluateElement(context);
        if (ReferenceEquals(result, null))
        {
            result = EvaluateReference(context);
        }
        return result;
    }

    private Value2 EvaluateReference(PageContext2 context)
    {
        ExecutionContext executionContext = context.document;
        EvalOptions reference = operand.btja(context) as EvalOptions;
        if (reference == null)
        {
            // A non-reference operand is reported through Diagnostics2.dxgc before the reference
            // is used.
            Diagnostics2.dxgc(executionContext.alej(), StringTable5.Lookup(-843792802));
        }
        reference.gakr(executionContext.alej());
        Value2 oldValue = executionContext.alfl(reference, false);
        // The integer check is made on the value read before the write.
        bool isInteger = oldValue.dhby == JsValueFlags.Integer;
        Value2 newValue = null;
        bool handled = false;
        if (context.isSealed)
        {
            Value2 overridden;
            // The name passed to the override hook depends on the sign of delta, so increment and
            // decrement look up different entries.
            if (utn.fjua(context, operand.__n9c6a5aa9bc2bd7d9df971a27(context), (delta > 0) ? StringTable5.Lookup(-843792877) : StringTable5.Lookup(-843792890), out overridden))
            {
                handled = true;
                newValue = overridden;
            }
        }
        if (!handled)
        {
            if (isInteger)
            {
                // An integer 5 with delta 1 is stored as the DoubleNumber 6.
                newValue = DoubleNumber.Create(BigIntegerHelper.gmny(oldValue) + delta);
            }
            else if (!BigIntegerHelper.gmnl(oldValue))
            {
                newValue = DoubleNumber.Create(NameFormatter2.fnjz(oldValue) + delta);
            }
            else
            {
                newValue = IntegerTerm.Create(NameFormatter2.fnkp(oldValue) + delta);
            }
        }
        executionContext.alfn(reference, newValue);
        // After the store, the reference is passed to aldg.bndh.
        executionContext.aldg.bndh(reference);
        if (isPrefix)
        {
            return newValue;
        }
        // Postfix on an integer or an overridden value returns the old value unchanged. Other
        // values are returned converted by fnjz, or rebuilt with IntegerTerm.Create when gmnl is
        // true.
        if (isInteger || handled)
        {
            return oldValue;
        }
        if (!BigIntegerHelper.gmnl(oldValue))
        {
            return DoubleNumber.Create(NameFormatter2.fnjz(oldValue));
        }
        return IntegerTerm.Create(oldValue);
    }

    private Value2 EvaluateElement(PageContext2 context)
    {
        bool strict = ConfigFlags.hbkj();
        ValueBase2.ReferenceKey key = elementEvaluator.GetElementInfo();
        ExecutionContext executionContext = context.document;
        ValueBase2 holder;
        Value2 oldValue;
        // When gxtk cannot resolve the element, null is returned and Evaluate falls back to the
        // reference path.
        if (TypeResolver.gxtk(executionContext.alei().alsd, key, strict, out holder, out oldValue))
        {
            // A placeholder element in strict mode is reported through Diagnostics2.dxfx before
            // the update.
            if (strict && isPlaceholder)
            {
                Diagnostics2.dxfx(executionContext.alej(), (string)null);
            }
            bool isInteger = oldValue.dhby == JsValueFlags.Integer;
            Value2 newValue = null;
            bool handled = false;
            if (context.isSealed)
            {
                Value2 overridden;
                if (utn.fjua(context, operand.__n9c6a5aa9bc2bd7d9df971a27(context), (delta > 0) ? StringTable5.Lookup(-843792877) : StringTable5.Lookup(-843792890), out overridden))
                {
                    handled = true;
                    newValue = overridden;
                }
            }
            if (!handled)
            {
                if (isInteger)
                {
                    newValue = DoubleNumber.Create(BigIntegerHelper.gmny(oldValue) + delta);
                }
                else if (oldValue.dhby != JsValueFlags.BigInt)
                {
                    newValue = DoubleNumber.Create(NameFormatter2.fnjz(oldValue) + delta);
                }
                else
                {
                    newValue = IntegerTerm.Create(NameFormatter2.fnkp(oldValue) + delta);
                }
            }
            holder.SetMutableBinding((AttributeName2)key.Name.dlqx, newValue, strict);
            if (isPrefix)
            {
                return newValue;
            }
            // Unlike the reference path, the old value is returned as is when gmnl or gmnk is true
            // or an override was used; otherwise it is converted by fnjz.
            if (!BigIntegerHelper.gmnl(oldValue) && !BigIntegerHelper.gmnk(oldValue) && !handled)
            {
                return DoubleNumber.Create(NameFormatter2.fnjz(oldValue));
            }
            return oldValue;
        }
        return null;
    }
}
