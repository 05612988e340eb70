/*
 * Wraps a strongly typed callback so it can be called through object-based signatures, as a named
 * item node. The nested Builder2 fills in a FunctionBinding through chained calls. These calls set
 * the name and root node, append rule items, attach an optional name selector, and install a
 * handler. Each WithHandler overload puts the typed delegate inside a small invoker object. That
 * object's InvokeWithArgs casts the instance to the first type parameter and each args element to
 * the next one, and the result is stored as a DelegateInvoker. Invoke later passes the caller's
 * instance and args straight to that DelegateInvoker, so the args array must match the arity and
 * types fixed when the handler was installed.
 */
using System;
using System.Collections.Generic;

internal sealed class FunctionBinding : ItemNode
{
    /// <summary>
    /// Assigned by every WithHandler overload, each of which replaces the previous value, so only
    /// the last handler set on a builder is kept. It stays null until some WithHandler call, and
    /// Invoke reads it without checking.
    /// </summary>
    private DelegateInvoker _invokables;
    /// <summary>
    /// Set to true only inside WithSelector; nothing shown sets it back to false.
    /// </summary>
    private bool _isEngineModified;
    /// <summary>
    /// Holds the untyped wrapper that WithSelector builds around the caller's typed selector. It
    /// remains null if WithSelector was never called.
    /// </summary>
    private Func<object, IEnumerable<string>> engineStateChangedCallback;

    /// <summary>
    /// Returns true exactly when WithSelector has run on the builder for this binding, because that
    /// is the only place the flag is set.
    /// </summary>
    internal bool IsActive()
    {
        return this._isEngineModified;
    }
    private void SetEngineModified(bool value)
    {
        this._isEngineModified = value;
    }
    /// <summary>
    /// Returns the object-typed selector from WithSelector. The caller must pass an instance that
    /// can be cast to the selector's type parameter.
    /// </summary>
    internal Func<object, IEnumerable<string>> GetNameSelector()
    {
        return this.engineStateChangedCallback;
    }
    private void SetEngineStateChangedCallback(Func<object, IEnumerable<string>> value)
    {
        this.engineStateChangedCallback = value;
    }

    /// <summary>
    /// Passes the instance and args unchanged to the stored invoker. For a handler registered as
    /// WithHandler&lt;Foo, int, string, bool&gt;, args[0] is cast to int and args[1] to string.
    /// Extra elements are ignored, too few throw IndexOutOfRangeException, and wrong types throw
    /// InvalidCastException.
    /// </summary>
    public override object Invoke(object instance, params object[] args)
    {
        var invokables = this._invokables;
        var invokingObject = instance;
        var invokingArgs = args;
        return invokables.Invoke(invokingObject, invokingArgs);
    }

    /// <summary>
    /// Each method changes Value, the FunctionBinding being built that is inherited from the
    /// ValueHolder base, and returns this for chaining. Because the class is nested, it can call
    /// the binding's private setters and write _invokables directly.
    /// </summary>
    internal sealed class Builder2 : NamedElement2.ValueHolder<FunctionBinding>
    {
        public Builder2 WithName(string name)
        {
            Value.SetName(name);
            return this;
        }
        /// <summary>
        /// Wraps the typed selector in a SelectorInvoker so it can be stored as Func&lt;object,
        /// IEnumerable&lt;string&gt;&gt;. It also raises the flag that IsActive reports, and
        /// calling it again replaces the earlier selector.
        /// </summary>
        public Builder2 WithSelector<T>(Func<T, IEnumerable<string>> action)
        {
            var tempResult = new SelectorInvoker<T>();
            tempResult.Selector = action;
            Value.SetEngineStateChangedCallback(new Func<object, IEnumerable<string>>(tempResult.SelectNames));
            Value.SetEngineModified(true);
            return this;
        }
        /// <summary>
        /// Stores the given node as the binding's root through SetRoot.
        /// </summary>
        public Builder2 WithOption(NodeDefinition value)
        {
            Value.SetRoot(value);
            return this;
        }
        /// <summary>
        /// Asks the current DocumentSession2's service registry for a node for type T and the given
        /// byte. The result is passed to the NodeDefinition overload, so both overloads end up in
        /// SetRoot.
        /// </summary>
        public Builder2 WithOption<T>(byte value)
        {
            ServiceRegistry2 registry = DocumentSession2.GetServiceRegistry();
            return WithOption(registry.GetOrCreateBinding<T>(value));
        }
        /// <summary>
        /// Each call appends one new RenderOptions4 to the binding's item list. Repeated calls,
        /// even with the same name, add separate entries in call order.
        /// </summary>
        public Builder2 AddRule(string name, NodeDefinition value, bool enabled)
        {
            // The three values are copied into a RuleSpec now. Its Apply method runs later, when
            // RenderOptions4 invokes the callback, and reads these captured fields instead of the
            // method parameters.
            var rule = new RuleSpec();
            rule.Name = name;
            rule.Option = value;
            rule.Enabled = enabled;
            Value.GetItems().Add(new RenderOptions4(new Action<RenderOptions4.RenderOptionsBuilder>(rule.Apply)));
            return this;
        }
        /// <summary>
        /// Handler that takes only the instance; any args passed to Invoke are never read.
        /// </summary>
        public Builder2 WithHandler<T>(Action<T> action)
        {
            var tempResult = new ActionInvoker1<T>();
            tempResult.Callback = action;
            // Action-based overloads give DelegateInvoker an Action<object, object[]>, and
            // Func-based ones give a Func<object, object[], object>.
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// Instance-only handler with a return value. The result comes back as object, so a
        /// value-type TResult is boxed.
        /// </summary>
        public Builder2 WithHandler<T, TResult>(Func<T, TResult> action)
        {
            var tempResult = new FuncInvoker1<T, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// From here on, T is always the instance type, TParam1 to TParamN are read from args[0] to
        /// args[N-1], and TResult, when present, is the return value.
        /// </summary>
        public Builder2 WithHandler<T, TParam1>(Action<T, TParam1> action)
        {
            var tempResult = new ActionInvoker2<T, TParam1>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// Reads args[0] as TParam1 and returns the callback's result as object.
        /// </summary>
        public Builder2 WithHandler<T, TParam1, TResult>(Func<T, TParam1, TResult> action)
        {
            var tempResult = new FuncInvoker2<T, TParam1, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }
        public Builder2 WithHandler<T, TParam1, TParam2>(Action<T, TParam1, TParam2> action)
        {
            var tempResult = new ActionInvoker3<T, TParam1, TParam2>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// Uses FuncInvoker3, whose last type parameter is TResult, so it reads args[0] and args[1]
        /// only.
        /// </summary>
        public Builder2 WithHandler<T, TParam1, TParam2, TResult>(Func<T, TParam1, TParam2, TResult> action)
        {
            var tempResult = new FuncInvoker3<T, TParam1, TParam2, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3>(Action<T, TParam1, TParam2, TParam3> action)
        {
            var tempResult = new ActionInvoker4<T, TParam1, TParam2, TParam3>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// Example: WithHandler&lt;Doc, int, string, bool, object&gt; creates a FuncInvoker4. That
        /// invoker casts the instance to Doc, args[0] to int, args[1] to string and args[2] to
        /// bool, so Invoke needs at least three args.
        /// </summary>
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TResult>(Func<T, TParam1, TParam2, TParam3, TResult> action)
        {
            var tempResult = new FuncInvoker4<T, TParam1, TParam2, TParam3, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4>(Action<T, TParam1, TParam2, TParam3, TParam4> action)
        {
            var tempResult = new ActionInvoker5<T, TParam1, TParam2, TParam3, TParam4>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TResult>(Func<T, TParam1, TParam2, TParam3, TParam4, TResult> action)
        {
            var tempResult = new FuncInvoker5<T, TParam1, TParam2, TParam3, TParam4, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// Six-parameter Action, so Invoke must supply five args.
        /// </summary>
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5>(Action<T, TParam1, TParam2, TParam3, TParam4, TParam5> action)
        {
            var tempResult = new ActionInvoker6<T, TParam1, TParam2, TParam3, TParam4, TParam5>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TResult>(Func<T, TParam1, TParam2, TParam3, TParam4, TParam5, TResult> action)
        {
            var tempResult = new FuncInvoker6<T, TParam1, TParam2, TParam3, TParam4, TParam5, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6>(Action<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6> action)
        {
            var tempResult = new ActionInvoker7<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// Here, as in each Func overload, the invoker's number counts every type parameter except
        /// TResult. This overload reads six args.
        /// </summary>
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult>(Func<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult> action)
        {
            var tempResult = new FuncInvoker7<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7>(Action<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7> action)
        {
            var tempResult = new ActionInvoker8<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TResult>(Func<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TResult> action)
        {
            var tempResult = new FuncInvoker8<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// ActionInvoker9 expects eight args after the instance.
        /// </summary>
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8>(Action<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8> action)
        {
            var tempResult = new ActionInvoker9<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TResult>(Func<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TResult> action)
        {
            var tempResult = new FuncInvoker9<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9>(Action<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9> action)
        {
            var tempResult = new ActionInvoker10<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// Ten-type-parameter Func plus result; args[0] to args[8] are cast.
        /// </summary>
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TResult>(Func<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TResult> action)
        {
            var tempResult = new FuncInvoker10<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// The largest Action overload; it reads args[0] to args[9], so Invoke needs ten args.
        /// </summary>
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TParam10>(Action<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TParam10> action)
        {
            var tempResult = new ActionInvoker11<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TParam10>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Action<object, object[]>(tempResult.InvokeWithArgs));
            return this;
        }
        /// <summary>
        /// The largest Func overload, also reading ten args, with T11 in FuncInvoker11 as the
        /// return type.
        /// </summary>
        public Builder2 WithHandler<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TParam10, TResult>(Func<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TParam10, TResult> action)
        {
            var tempResult = new FuncInvoker11<T, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TParam10, TResult>();
            tempResult.Callback = action;
            Value._invokables = new DelegateInvoker(new Func<object, object[], object>(tempResult.InvokeWithArgs));
            return this;
        }

        /// <summary>
        /// ActionInvokerN has N type parameters and reads N-1 args. Here value becomes T0, and
        /// args[0] to args[2] become T1 to T3.
        /// </summary>
        internal sealed class ActionInvoker4<T0, T1, T2, T3>
        {
            public Action<T0, T1, T2, T3> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                // The casts are evaluated left to right, so the first bad element throws before
                // the callback runs.
                this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2]);
            }
        }
        /// <summary>
        /// Reads no element of args, so an empty array, or even a null array, reaches the callback
        /// without error.
        /// </summary>
        internal sealed class FuncInvoker1<T0, T1>
        {
            public Func<T0, T1> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                // Unboxing a null value into a value-type T0 throws NullReferenceException, while
                // a reference-type T0 receives null.
                return this.Callback((T0)value);
            }
        }
        /// <summary>
        /// Reads six args for the seven type parameters.
        /// </summary>
        internal sealed class ActionInvoker7<T0, T1, T2, T3, T4, T5, T6>
        {
            public Action<T0, T1, T2, T3, T4, T5, T6> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4], (T6)args[5]);
            }
        }
        /// <summary>
        /// Reads only args[0]; any further elements are ignored.
        /// </summary>
        internal sealed class ActionInvoker2<T0, T1>
        {
            public Action<T0, T1> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                this.Callback((T0)value, (T1)args[0]);
            }
        }
        /// <summary>
        /// FuncInvokerN has N type parameters plus none extra, with the last one as the result.
        /// Here T10 is returned and args[0] to args[8] are read.
        /// </summary>
        internal sealed class FuncInvoker10<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>
        {
            public Func<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                return this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4], (T6)args[5], (T7)args[6], (T8)args[7], (T9)args[8]);
            }
        }
        /// <summary>
        /// T3 is the result, so only args[0] and args[1] are cast.
        /// </summary>
        internal sealed class FuncInvoker3<T0, T1, T2, T3>
        {
            public Func<T0, T1, T2, T3> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                return this.Callback((T0)value, (T1)args[0], (T2)args[1]);
            }
        }
        /// <summary>
        /// Returns T6; reads args[0] to args[4].
        /// </summary>
        internal sealed class FuncInvoker6<T0, T1, T2, T3, T4, T5, T6>
        {
            public Func<T0, T1, T2, T3, T4, T5, T6> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                return this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4]);
            }
        }
        /// <summary>
        /// Returns T5; reads args[0] to args[3].
        /// </summary>
        internal sealed class FuncInvoker5<T0, T1, T2, T3, T4, T5>
        {
            public Func<T0, T1, T2, T3, T4, T5> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                return this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3]);
            }
        }
        /// <summary>
        /// Casts args[0] to args[9], the most args any invoker reads.
        /// </summary>
        internal sealed class ActionInvoker11<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>
        {
            public Action<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4], (T6)args[5], (T7)args[6], (T8)args[7], (T9)args[8], (T10)args[9]);
            }
        }
        /// <summary>
        /// Returns T7 after casting six args.
        /// </summary>
        internal sealed class FuncInvoker7<T0, T1, T2, T3, T4, T5, T6, T7>
        {
            public Func<T0, T1, T2, T3, T4, T5, T6, T7> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                return this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4], (T6)args[5]);
            }
        }
        /// <summary>
        /// Returns T2 after casting args[0] to T1.
        /// </summary>
        internal sealed class FuncInvoker2<T0, T1, T2>
        {
            public Func<T0, T1, T2> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                return this.Callback((T0)value, (T1)args[0]);
            }
        }
        /// <summary>
        /// T11 is the result and args[0] to args[9] are read, matching the widest WithHandler Func
        /// overload.
        /// </summary>
        internal sealed class FuncInvoker11<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>
        {
            public Func<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                return this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4], (T6)args[5], (T7)args[6], (T8)args[7], (T9)args[8], (T10)args[9]);
            }
        }
        /// <summary>
        /// Returns T4 after casting three args.
        /// </summary>
        internal sealed class FuncInvoker4<T0, T1, T2, T3, T4>
        {
            public Func<T0, T1, T2, T3, T4> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                return this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2]);
            }
        }
        /// <summary>
        /// Returns T9 after casting eight args.
        /// </summary>
        internal sealed class FuncInvoker9<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9>
        {
            public Func<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                return this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4], (T6)args[5], (T7)args[6], (T8)args[7]);
            }
        }
        /// <summary>
        /// Casts four args, args[0] to args[3].
        /// </summary>
        internal sealed class ActionInvoker5<T0, T1, T2, T3, T4>
        {
            public Action<T0, T1, T2, T3, T4> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3]);
            }
        }
        /// <summary>
        /// Adapts a typed selector to the object-typed callback kept on FunctionBinding. It has no
        /// args array, only the instance.
        /// </summary>
        internal sealed class SelectorInvoker<T0>
        {
            public Func<T0, IEnumerable<string>> Selector;
            internal IEnumerable<string> SelectNames(object value)
            {
                // The instance cast is the only conversion here, so a mismatched instance throws
                // InvalidCastException before the selector runs.
                return this.Selector((T0)value);
            }
        }
        /// <summary>
        /// Casts args[0] and args[1] to T1 and T2.
        /// </summary>
        internal sealed class ActionInvoker3<T0, T1, T2>
        {
            public Action<T0, T1, T2> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                this.Callback((T0)value, (T1)args[0], (T2)args[1]);
            }
        }
        /// <summary>
        /// Casts eight args, args[0] to args[7].
        /// </summary>
        internal sealed class ActionInvoker9<T0, T1, T2, T3, T4, T5, T6, T7, T8>
        {
            public Action<T0, T1, T2, T3, T4, T5, T6, T7, T8> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4], (T6)args[5], (T7)args[6], (T8)args[7]);
            }
        }
        /// <summary>
        /// Casts seven args, args[0] to args[6].
        /// </summary>
        internal sealed class ActionInvoker8<T0, T1, T2, T3, T4, T5, T6, T7>
        {
            public Action<T0, T1, T2, T3, T4, T5, T6, T7> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4], (T6)args[5], (T7)args[6]);
            }
        }
        /// <summary>
        /// Returns T8 after casting seven args.
        /// </summary>
        internal sealed class FuncInvoker8<T0, T1, T2, T3, T4, T5, T6, T7, T8>
        {
            public Func<T0, T1, T2, T3, T4, T5, T6, T7, T8> Callback;
            internal object InvokeWithArgs(object value, object[] args)
            {
                return this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4], (T6)args[5], (T7)args[6]);
            }
        }
        /// <summary>
        /// Casts nine args, args[0] to args[8].
        /// </summary>
        internal sealed class ActionInvoker10<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9>
        {
            public Action<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4], (T6)args[5], (T7)args[6], (T8)args[7], (T9)args[8]);
            }
        }
        /// <summary>
        /// Instance-only action; the args parameter exists only to fit the shared Action&lt;object,
        /// object[]&gt; shape.
        /// </summary>
        internal sealed class ActionInvoker1<T0>
        {
            public Action<T0> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                this.Callback((T0)value);
            }
        }
        /// <summary>
        /// Carries the values from one AddRule call until RenderOptions4 invokes Apply with its
        /// builder.
        /// </summary>
        internal sealed class RuleSpec
        {
            public string Name;
            public NodeDefinition Option;
            public bool Enabled;
            internal void Apply(RenderOptions4.RenderOptionsBuilder builder)
            {
                // Passes the captured name, option node and enabled flag to the builder in one
                // chain, each call acting on what the previous one returned.
                builder.WithName(this.Name).WithChannel(this.Option).WithEnabled(this.Enabled);
            }
        }
        /// <summary>
        /// Casts five args, args[0] to args[4], for the six type parameters.
        /// </summary>
        internal sealed class ActionInvoker6<T0, T1, T2, T3, T4, T5>
        {
            public Action<T0, T1, T2, T3, T4, T5> Callback;
            internal void InvokeWithArgs(object value, object[] args)
            {
                this.Callback((T0)value, (T1)args[0], (T2)args[1], (T3)args[2], (T4)args[3], (T5)args[4]);
            }
        }
    }
}
