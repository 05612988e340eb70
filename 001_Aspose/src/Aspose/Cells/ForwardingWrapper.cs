/*
 * Wraps another IContentMutator and passes every call straight to it, except the two replace
 * methods. Those hand a value on unchanged only when zja() holds, either as given or after
 * ziu(context) converts it. Otherwise they build a cursor with nql, run ArrayFormulaHelpers.bqoc
 * over it against the wrapped mutator, and call moa(true) on the cursor before returning.
 */
namespace Aspose.Cells
{
    internal sealed class ForwardingWrapper : IContentMutator
    {
        IContentMutator inner;

        public ForwardingWrapper(IContentMutator target)
        {
            inner = target;
        }

        public void Resize(int first, int second)
        {
            inner.Resize(first, second);
        }

        public void Apply(Cursor2 cursor, EvalContext3 context)
        {
            inner.Apply(cursor, context);
        }

        public void Apply(ValueKind6 kind, EvalContext3 context)
        {
            inner.Apply(kind, context);
        }

        public FormulaValue2 Take()
        {
            return inner.Take();
        }

        public bool Insert(FormulaValue2 value)
        {
            return inner.Insert(value);
        }

        public bool Remove(FormulaValue2 value)
        {
            return inner.Remove(value);
        }

        /// <summary>
        /// zja() is tested twice, first on the value as given and then on its ziu(context) result,
        /// so on the second path the converted value is what reaches inner.Replace.
        /// </summary>
        public FormulaValue2 Replace(FormulaValue2 value, EvalContext3 context)
        {
            if (value.zja())
            {
                return inner.Replace(value, context);
            }

            value = value.ziu(context);
            if (value.zja())
            {
                return inner.Replace(value, context);
            }

            Cursor2 cursor = value.nql(context, ArrayFormulaHelpers.bqoc((ValueKind6)64) | 2);
            value = ArrayFormulaHelpers.bqoc(cursor, inner, context, true);
            ((ArgumentBase)cursor).moa(true);
            return value;
        }

        /// <summary>
        /// The cursor pass repeats until it gives a non-null result with nqn() true, for up to
        /// attempts tries in total. For example, attempts 3 gives one try before the loop and two
        /// inside it, because the loop stops when attempts reaches 1. Zero or one allows a single
        /// try, and if no try succeeds BoolValue.TrueInstance is returned.
        /// </summary>
        public FormulaValue2 ReplaceAt(FormulaValue2 value, EvalContext3 context, int attempts)
        {
            if (value.zja())
            {
                return inner.ReplaceAt(value, context, attempts);
            }

            value = value.ziu(context);
            if (value.zja())
            {
                return inner.ReplaceAt(value, context, attempts);
            }

            Cursor2 cursor = value.nql(context, ArrayFormulaHelpers.bqoc((ValueKind6)64) | 2);
            value = ArrayFormulaHelpers.bqoc(cursor, inner, context, true);
            if (value != null && value.nqn())
            {
                ((ArgumentBase)cursor).moa(true);
                return value;
            }

            if (attempts > 1)
            {
                do
                {
                    value = ArrayFormulaHelpers.bqoc(cursor, inner, context, true);
                    if (value != null && value.nqn())
                    {
                        ((ArgumentBase)cursor).moa(true);
                        return value;
                    }

                    attempts--;
                } while (attempts != 1);
            }

            ((ArgumentBase)cursor).moa(true);
            return BoolValue.TrueInstance;
        }
    }
}
