/*
 * Wraps a strongly typed Func of zero to ten parameters as a node that can be invoked with an
 * untyped argument array. Builder2 configures a DelegateBinder through chained calls: Attach sets
 * the root whose name the binder reports, AddCheck appends entries to its item list, and a Bind
 * overload stores the invoker that Invoke later forwards to. A Bind call is needed before Invoke,
 * because invoker has no value until one is bound.
 */
using System;

internal sealed class DelegateBinder : ItemNode
{
    private DelegateInvoker invoker;

    [global::System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        // With no root attached the binder reports its own stored name; once Attach has set a
        // root, the root's name is returned instead and the stored one is not consulted.
        if (GetRoot() == null)
        {
            return base.Name();
        }

        return GetRoot().Name();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected override void SetName(string name)
    {
        base.SetName(name);
    }

    /// <summary>
    /// The target is passed on, but every invoker built by Bind ignores it, so only args matters;
    /// the result comes back boxed as object.
    /// </summary>
    public override object Invoke(object target, params object[] args)
    {
        return invoker.Invoke(target, args);
    }

    /// <summary>
    /// Works on the inherited instance, the DelegateBinder being configured; each method changes it
    /// and returns this so calls can be chained.
    /// </summary>
    internal sealed class Builder2 : NamedElement2.ValueHolder<DelegateBinder>
    {
        public DelegateBinder.Builder2 Attach(NodeDefinition root)
        {
            instance.SetRoot(root);
            return this;
        }

        /// <summary>
        /// Each call appends a new RenderOptions4 without looking for an existing name, so two
        /// calls with the same name leave two entries; the lambda sets name, channel and enabled on
        /// the options object.
        /// </summary>
        public DelegateBinder.Builder2 AddCheck(string name, NodeDefinition channel, bool enabled)
        {
            instance.GetItems().Add(new RenderOptions4(g => { g.WithName(name).WithChannel(channel).WithEnabled(enabled); }));
            return this;
        }

        /// <summary>
        /// Each Bind replaces any invoker set by an earlier Bind, so only the last call takes
        /// effect. This zero-parameter form ignores args entirely, so Invoke works even with an
        /// empty array.
        /// </summary>
        public DelegateBinder.Builder2 Bind<TResult>(System.Func<TResult> function)
        {
            instance.invoker = new DelegateInvoker((target, args) => ((object)function()));
            return this;
        }

        public DelegateBinder.Builder2 Bind<TParam1, TResult>(System.Func<TParam1, TResult> function)
        {
            // Arguments are matched by position and cast to the declared types: for Bind<int,
            // string>(f), Invoke(t, 5) calls f(5); an args array shorter than the parameter count
            // throws IndexOutOfRangeException, and an argument of the wrong type throws
            // InvalidCastException.
            instance.invoker = new DelegateInvoker((target, args) => ((object)function((TParam1)args[0])));
            return this;
        }

        public DelegateBinder.Builder2 Bind<TParam1, TParam2, TResult>(System.Func<TParam1, TParam2, TResult> function)
        {
            // Entries beyond the parameter count are ignored: Invoke(t, 1, 2, 3) on a
            // two-parameter binding passes only 1 and 2.
            instance.invoker = new DelegateInvoker((target, args) => ((object)function((TParam1)args[0], (TParam2)args[1])));
            return this;
        }

        public DelegateBinder.Builder2 Bind<TParam1, TParam2, TParam3, TResult>(System.Func<TParam1, TParam2, TParam3, TResult> function)
        {
            instance.invoker = new DelegateInvoker((target, args) => ((object)function((TParam1)args[0], (TParam2)args[1], (TParam3)args[2])));
            return this;
        }

        public DelegateBinder.Builder2 Bind<
            TParam1,
            TParam2,
            TParam3,
            TParam4,
            TResult>(
            System.Func<TParam1, TParam2, TParam3, TParam4, TResult> function)
        {
            // A null entry cast to a value-type parameter such as int throws
            // NullReferenceException during unboxing, while for a reference-type parameter it is
            // passed through as null.
            instance.invoker = new DelegateInvoker(
                (target, args) =>
                    ((object)function(
                        (TParam1)args[0],
                        (TParam2)args[1],
                        (TParam3)args[2],
                        (TParam4)args[3])));
            return this;
        }

        public DelegateBinder.Builder2 Bind<TParam1, TParam2, TParam3, TParam4, TParam5, TResult>(
            System.Func<TParam1, TParam2, TParam3, TParam4, TParam5, TResult> function)
        {
            instance.invoker = new DelegateInvoker((target, args) => ((object)function((TParam1)args[0], ((TParam2)args[1]), (TParam3)args[2], (TParam4)args[3], (TParam5)args[4])));
            return this;
        }

        public DelegateBinder.Builder2 Bind<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult>(System.Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult> function)
        {
            instance.invoker = new DelegateInvoker((target, args) => ((object)function((TParam1)args[0], (TParam2)args[1], (TParam3)args[2], (TParam4)args[3], (TParam5)args[4], (TParam6)args[5])));
            return this;
        }

        public DelegateBinder.Builder2 Bind<
            TParam1,
            TParam2,
            TParam3,
            TParam4,
            TParam5,
            TParam6,
            TParam7,
            TResult>(
            System.Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TResult> function)
        {
            instance.invoker = new DelegateInvoker(
                (target, args) =>
                    ((object)function(
                        (TParam1)args[0],
                        (TParam2)args[1],
                        (TParam3)args[2],
                        (TParam4)args[3],
                        (TParam5)args[4],
                        (TParam6)args[5],
                        (TParam7)args[6])));
            return this;
        }

        public DelegateBinder.Builder2 Bind<TParam1,TParam2,TParam3,TParam4,TParam5,TParam6,TParam7,TParam8,TResult>(System.Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TResult> function)
        {
            // The casts run left to right, so when several arguments are mistyped, the first one
            // in order is the one that throws.
            instance.invoker = new DelegateInvoker((target, args) => ((object)function((TParam1)args[0], (TParam2)args[1], (TParam3)args[2], (TParam4)args[3], (TParam5)args[4], (TParam6)args[5], (TParam7)args[6], (TParam8)args[7])));
            return this;
        }

        public DelegateBinder.Builder2 Bind<
            TParam1,
            TParam2,
            TParam3,
            TParam4,
            TParam5,
            TParam6,
            TParam7,
            TParam8,
            TParam9,
            TResult>(
            System.Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TResult> function)
        {
            instance.invoker = new DelegateInvoker(
                (target, args) =>
                    ((object)function(
                        (TParam1)args[0],
                        (TParam2)args[1],
                        (TParam3)args[2],
                        (TParam4)args[3],
                        (TParam5)args[4],
                        (TParam6)args[5],
                        (TParam7)args[6],
                        (TParam8)args[7],
                        (TParam9)args[8])));
            return this;
        }

        public DelegateBinder.Builder2 Bind<
            TParam1,
            TParam2,
            TParam3,
            TParam4,
            TParam5,
            TParam6,
            TParam7,
            TParam8,
            TParam9,
            TParam10,
            TResult>(
            System.Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TParam10, TResult> function)
        {
            // The ten-parameter form is the largest overload; a function with more parameters has
            // no matching Bind.
            instance.invoker = new DelegateInvoker(
                (target, args) =>
                    ((object)function(
                        (TParam1)args[0],
                        (TParam2)args[1],
                        (TParam3)args[2],
                        (TParam4)args[3],
                        (TParam5)args[4],
                        (TParam6)args[5],
                        (TParam7)args[6],
                        (TParam8)args[7],
                        (TParam9)args[8],
                        (TParam10)args[9])));
            return this;
        }
    }
}
