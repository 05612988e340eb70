/*
 * Adapts .NET delegates to the script engine held in the bridge's eesj. DelegateFactory wraps one-
 * and two-argument Actions in lot subclasses that the engine can call. It also invokes a named
 * member on a target, and wraps functions. Each wrapper converts the engine's arguments with
 * __n770499a0e17141670f5aed81, calls the delegate, and returns xvv.fwpt.
 */
using System;

internal sealed partial class ScriptBridge : tcp
{
    private sealed partial class DelegateFactory : dir
    {
        public DelegateFactory(ScriptBridge bridge)
        {
            this.eess = bridge;
        }

        public override object WrapAction<T>(Action<T> action)
        {
            object wrapper = new ActionWrapperOneArg<T>(action, this.eess.eesj);
            return wrapper;
        }

        public override object WrapAction<T1, T2>(Action<T1, T2> action)
        {
            object wrapper = new ActionWrapperTwoArgs<T1, T2>(action, this.eess.eesj);
            return wrapper;
        }

        public override object CallMember(object target, string name)
        {
            // The member is looked up by name in the scope from eesj.fnjz().dief() and must be a
            // dis, otherwise the cast throws.
            evn scope = this.eess.eesj.fnjz().dief();
            dis member = (dis)scope.fwqd(new kpa(name));
            evn result = member.__n7829e6b568e1c6a888ac1a31(target);
            return result;
        }

        public axw WrapFunction(cre function)
        {
            qha wrapper = new qha(function);
            return wrapper;
        }

        public override axw WrapFunction(object function)
        {
            // The argument must be a yyk, or the cast throws InvalidCastException.
            axw wrapper = this.__n235dc0ae2be4c036c122c005((yyk)function);
            return wrapper;
        }

        internal sealed partial class ActionWrapperOneArg<T0> : lot
        {
            public ActionWrapperOneArg(Action<T0> action, wgd engine) : base(engine, engine.fnjz(), new kpa(StringPool.cnru(237869102)))
            {
                this.eesu = action;
                // Both wrappers take gmsv from the same engine chain at construction.
                this.gmsv = engine.fnjz().died().frxp().cxyn();
            }

            public override xvv __n4aa78e5ffde6018f4fc33009(xvv thisValue, xvv[] arguments)
            {
                // Arguments beyond the first are ignored. A missing argument leaves values[0]
                // null, which the cast below passes as null for a reference T0 and throws
                // NullReferenceException for a non-nullable value-type T0.
                int count = Math.Min(1, arguments.Length);
                object[] values = new object[1];
                for (int i = 0; i < count; i++) {
                    values[i] = arguments[i].__n770499a0e17141670f5aed81();
                }

                this.eesu((T0)values[0]);
                return xvv.fwpt;
            }
        }

        internal sealed partial class ActionWrapperTwoArgs<T0, T1> : lot
        {
            public ActionWrapperTwoArgs(Action<T0, T1> action, wgd engine) : base(engine, engine.fnjz(), new kpa(StringPool.cnru(237869102)))
            {
                this.eesv = action;
                this.gmsv = engine.fnjz().died().frxp().cxyn();
            }

            public override xvv __n4aa78e5ffde6018f4fc33009(xvv thisValue, xvv[] arguments)
            {
                // At most two arguments are converted. Called with one argument, values[1] stays
                // null before the T1 cast.
                int count = Math.Min(2, arguments.Length);
                object[] values = new object[2];
                for (int i = 0; i < count; i++) {
                    values[i] = arguments[i].__n770499a0e17141670f5aed81();
                }

                this.eesv((T0)values[0], (T1)values[1]);
                return xvv.fwpt;
            }
        }
    }
}
