/*
 * Builds a Handle around the given binding context, scope and function table and exposes it to
 * scripts: selfBinding wraps the handle as the target value, and nameBinding carries
 * CoreNames.HandleName.
 */
using System.Runtime.CompilerServices;

internal sealed partial class HandleEvaluator : ComponentBase
    {
        public HandleEvaluator(BindingContext a, Scope b, CallContext c, FunctionTable d) : base(a, b, descriptor)
        {
            sourceModel = c;
            // The handle must exist before selfBinding is built, because selfBinding reads it back
            // through GetHandle.
            SetHandle(new Handle(a, b, this, d));
            nameBinding = new Binding((ScriptValue)CoreNames.HandleName, ValueFlags.Name);
            selfBinding = new Binding((ScriptValue)GetHandle(), ValueFlags.Target);
        }

        static HandleEvaluator()
        {
            descriptor = new Descriptor(StringTable.Lookup(-1426221461));
        }

        internal Handle GetHandle()
        {
            Handle c = handle;
            return c;
        }

        private void SetHandle(Handle a)
        {
            handle = a;
        }
    }
