/*
 * Turns C# delegates of zero to three parameters into script-callable invoker objects bound to the
 * owning ActionBindings' session. Each CreateHandler overload reads owner.session at call time and
 * hands it to a matching invoker. When called, an invoker converts each incoming ScriptValue2 to a
 * CLR object, casts it to the delegate's parameter types, runs the delegate and returns
 * ScriptValue2.dpwy. The factory also resolves a name through the session to build a node for a
 * target, and wraps nodes or flags as Command2 objects.
 */
#nullable enable
using System;

internal sealed partial class ActionBindings : ScriptContext3
{
    private sealed partial class HandlerFactory : DelegateInvoker3
    {
        /// <summary>
        /// The owner is kept rather than its session, so each CreateHandler call picks up whatever
        /// session the owner holds at that moment.
        /// </summary>
        public HandlerFactory(ActionBindings owner)
        {
            this.owner = owner;
        }
        public override object CreateHandler(Action handler)
        {
            return new NoArgInvoker(handler, this.owner.session);
        }
        public override object CreateHandler<T>(Action<T> handler)
        {
            return new SingleArgInvoker<T>(handler, this.owner.session);
        }
        public override object CreateHandler<T1, T2>(Action<T1, T2> handler)
        {
            return new DoubleArgInvoker<T1, T2>(handler, this.owner.session);
        }
        public override object CreateHandler<T1, T2, T3>(Action<T1, T2, T3> handler)
        {
            return new TripleArgInvoker<T1, T2, T3>(handler, this.owner.session);
        }
        public override object InvokeByName(object target, string name)
        {
            // The name is wrapped in InternedText before lookup, and the lookup result must be an
            // IResolverWrapper or the cast throws InvalidCastException.
            return ((IResolverWrapper)this.owner.session.fiuc().dash().dpxl(new InternedText(name))).CreateNode(target);
        }
        public Command2 Wrap(ActiveFlag flag)
        {
            return new Holder(flag);
        }
        /// <summary>
        /// Callers with an ActiveFlag-typed argument bind to the overload above at compile time;
        /// here node must be a NodeBase4 or the cast throws.
        /// </summary>
        public override Command2 Wrap(object node)
        {
            return this.WrapNode((NodeBase4)node);
        }
        internal sealed partial class TripleArgInvoker<T0, T1, T2> : BindingResult2
        {
            /// <summary>
            /// All four invokers pass the same name text to the base and call fkmo only after
            /// storing the delegate.
            /// </summary>
            public TripleArgInvoker(Action<T0, T1, T2> action, Context6 context) : base(context, context.fiuc(), new InternedText(StringDecoder2.GetString(1580458527)))
            {
                this.action = action;
                fkmo(context.fiuc().dasf().glyu().havv());
            }
            public override ScriptValue2 Execute(ScriptValue2 target, ScriptValue2[] arguments)
            {
                var args = new object[3];
                // Missing arguments leave their slots null and extra ones are ignored; with two
                // arguments, args[2] stays null.
                for (int i = 0; i < Math.Min(3, arguments.Length); i++)
                {
                    args[i] = arguments[i].__ndfbeef559bddcc1ea6dd1dad();
                }
                // A null slot reaches a reference-type parameter as null but throws
                // NullReferenceException when unboxed to a value type, and a mismatched converted
                // type throws InvalidCastException.
                action((T0)args[0], (T1)args[1], (T2)args[2]);
                return ScriptValue2.dpwy;
            }
        }
        internal sealed partial class NoArgInvoker : BindingResult2
        {
            public NoArgInvoker(Action action, Context6 context) : base(context, context.fiuc(), new InternedText(StringDecoder2.GetString(1580458527)))
            {
                this.action = action;
                fkmo(context.fiuc().dasf().glyu().havv());
            }
            public override ScriptValue2 Execute(ScriptValue2 target, ScriptValue2[] arguments)
            {
                // Both target and arguments are ignored, so any number of script arguments is
                // accepted.
                action();
                return ScriptValue2.dpwy;
            }
        }
        internal sealed partial class SingleArgInvoker<T0> : BindingResult2
        {
            public SingleArgInvoker(Action<T0> action, Context6 context) : base(context, context.fiuc(), new InternedText(StringDecoder2.GetString(1580458527)))
            {
                this.action = action;
                fkmo(context.fiuc().dasf().glyu().havv());
            }
            public override ScriptValue2 Execute(ScriptValue2 target, ScriptValue2[] arguments)
            {
                var args = new object[1];
                // At most one argument is read, so a call with none passes null to the delegate.
                for (int i = 0; i < Math.Min(1, arguments.Length); i++)
                {
                    args[i] = arguments[i].__ndfbeef559bddcc1ea6dd1dad();
                }
                action((T0)args[0]);
                return ScriptValue2.dpwy;
            }
        }
        internal sealed partial class DoubleArgInvoker<T0, T1> : BindingResult2
        {
            public DoubleArgInvoker(Action<T0, T1> action, Context6 context) : base(context, context.fiuc(), new InternedText(StringDecoder2.GetString(1580458527)))
            {
                this.action = action;
                fkmo(context.fiuc().dasf().glyu().havv());
            }
            public override ScriptValue2 Execute(ScriptValue2 target, ScriptValue2[] arguments)
            {
                var args = new object[2];
                // Same rule as the three-parameter invoker: with one argument, args[1] stays null
                // before the cast.
                for (int i = 0; i < Math.Min(2, arguments.Length); i++)
                {
                    args[i] = arguments[i].__ndfbeef559bddcc1ea6dd1dad();
                }
                action((T0)args[0], (T1)args[1]);
                return ScriptValue2.dpwy;
            }
        }
    }
}
