using System.Runtime.CompilerServices;

internal sealed partial class RootEvaluator : ComponentBase
    {
        /// <summary>
        /// The root plan must exist before selfBinding is made, because the binding wraps
        /// GetRoot().
        /// </summary>
        public RootEvaluator(BindingContext a, Scope b, CallSiteBuilder c) : base(a, b, descriptor)
        {
            SetRoot(new QueryPlan(a, b, this, c.GetContext()));
            sourceModel = c;
            selfBinding = new Binding((ScriptValue)GetRoot(), ValueFlags.Target);
            nameBinding = new Binding((ScriptValue)CoreNames.RootName, ValueFlags.Name);
        }

        static RootEvaluator()
        {
            descriptor = new Descriptor(StringTable.Lookup(-1426217369));
        }

        internal QueryPlan GetRoot()
        {
            QueryPlan c = queryPlan;
            return c;
        }

        private void SetRoot(QueryPlan a)
        {
            queryPlan = a;
        }

    /// <summary>
    /// Synchronous evaluation passes straight to the async path with the arguments swapped.
    /// </summary>
    public override ScriptValue Evaluate(ScriptValue a, ScriptValue[] b)
        {
            ScriptObject i = EvaluateAsync(b, a);
            return i;
        }

    /// <summary>
    /// Binds the call in async mode; the result of the call site is returned as a script object.
    /// </summary>
    public override ScriptObject EvaluateAsync(ScriptValue[] a, ScriptValue b)
        {
            CallSiteResult i = BindCall(this, b, BindMode.Async, a);
            return i;
        }

    }
