internal sealed partial class ScriptActionHost : ScriptHostBase {
    private sealed partial class ScriptActionFactory : ScriptFactoryBase {
        /// <summary>
        /// The factory keeps its host so every wrapper and lookup uses that host's engine.
        /// </summary>
        public ScriptActionFactory(ScriptActionHost owner) {
            host = owner;
        }

        public override object CreateActionWrapper<T>(System.Action<T> callback) {
            // The callback becomes a script function object on host.engine whose prototype is the
            // engine realm's function prototype.
            ScriptActionHost.ScriptActionFactory.ActionCallWrapper<T> wrapper = new ScriptActionHost.ScriptActionFactory.ActionCallWrapper<T>(callback, host.engine);
            return wrapper;
        }

        public override object CreateActionWrapper<T1, T2>(System.Action<T1, T2> callback) {
            ScriptActionHost.ScriptActionFactory.ActionCallWrapperTwo<T1, T2> wrapper = new ScriptActionHost.ScriptActionFactory.ActionCallWrapperTwo<T1, T2>(callback, host.engine);
            return wrapper;
        }

        public override object InvokeByName(object target, string name) {
            // The name is looked up on the engine's global scope; a property that is not a
            // ScriptCallable makes the cast throw, and target is passed to Call.
            ScriptGlobalObject scope = host.engine.GetGlobalScope();
            ScriptCallable callable = (ScriptCallable)(object)scope.GetProperty(name);
            ScriptCallResult result = callable.Call(target);
            return result;
        }

        public ScriptObjectWrapperBase CreateWrapper(NativeObject value) {
            ScriptActionHost.NativeObjectWrapper wrapper = new ScriptActionHost.NativeObjectWrapper(value);
            return wrapper;
        }

        public override ScriptObjectWrapperBase CreateWrapper(object value) {
            // Any value that is not a NativeObject makes this cast throw InvalidCastException.
            return CreateWrapper((NativeObject)value);
        }

        internal sealed partial class ActionCallWrapper<T0> : ScriptFunction {
            /// <summary>
            /// Both wrapper kinds pass the same resolved name, no parameter names and no scope to
            /// the base ScriptFunction.
            /// </summary>
            public ActionCallWrapper(System.Action<T0> callback, ScriptEngine engine) : base(engine, MapKeyResolver.GetString(1271637860), (string[])null, (ScriptFunctionScope)null, false) {
                action = callback;
                SetPrototype(engine.GetRealm().GetFunctionPrototype());
            }

            /// <summary>
            /// Extra script arguments are ignored; a missing argument is passed as the default of
            /// T0.
            /// </summary>
            public override ScriptObject InvokeAction(ScriptObject thisObject, ScriptObject[] arguments) {
                // values keeps null for an absent argument, which the check below turns into
                // default(T0).
                int count = System.Math.Min(1, arguments.Length);
                object[] values = new object[1];
                for (int i = 0; i < count; i++) {
                    values[i] = arguments[i].ToObject();
                }

                // The cast unboxes or reference-casts the converted object, so ToObject must
                // already yield a T0; no numeric conversion is attempted.
                action.Invoke(values[0] == null ? default(T0) : (T0)values[0]);
                // The script always sees undefined as the result.
                return ScriptObject.Undefined;
            }
        }

        internal sealed partial class ActionCallWrapperTwo<T0, T1> : ScriptFunction {
            public ActionCallWrapperTwo(System.Action<T0, T1> callback, ScriptEngine engine) : base(engine, MapKeyResolver.GetString(1271637860), (string[])null, (ScriptFunctionScope)null, false) {
                action = callback;
                SetPrototype(engine.GetRealm().GetFunctionPrototype());
            }

            /// <summary>
            /// Takes at most two arguments; missing ones are passed as the defaults of T0 and T1.
            /// </summary>
            public override ScriptObject InvokeAction(ScriptObject thisObject, ScriptObject[] arguments) {
                // Counts above two are capped, and slots left null become default values below.
                int count = System.Math.Min(2, arguments.Length);
                object[] values = new object[2];
                for (int i = 0; i < count; i++) {
                    values[i] = arguments[i].ToObject();
                }

                // Each slot is cast separately, so one mismatched argument throws
                // InvalidCastException before the callback runs.
                action.Invoke(values[0] == null ? default(T0) : (T0)values[0], values[1] == null ? default(T1) : (T1)values[1]);
                return ScriptObject.Undefined;
            }
        }
    }
}
