/*
 * Binds one named member of a target object as a script value, reading and writing it through a
 * PropertyAccessor2 on each access. GetPrimary and GetSecondary create getter and setter wrappers
 * around ReadValue and WriteValue on first use and cache them. They return null when the accessor
 * is not enabled or not writable. ComputeValue and NotifyValueSet call the same two methods
 * directly with a null first argument.
 */
using System;

internal sealed class DeferredMemberBinding : ValueDescriptor {
    private readonly Context6 context;

    private readonly PropertyAccessor2 accessor;

    private readonly object target;

    private readonly string memberName;

    private ScriptValue2 getter;

    private ScriptValue2 setter;

    public DeferredMemberBinding(Context6 context, PropertyAccessor2 propAttrInOwnerNode, object target, string memberName, bool flag)
        : base((BindingFlags2)((flag ? 1u : 0u) | 0x100u)) {
        flags |= (BindingFlags2)0x400;
        this.context = context;
        accessor = propAttrInOwnerNode;
        this.target = target;
        this.memberName = memberName;
    }

    internal override ScriptValue2 GetPrimary() {
        if (accessor.IsEnabled()) {
            if (getter == null) {
                getter = new TransformedNode(context, ReadValue);
            }
            return getter;
        }
        return null;
    }

    internal override ScriptValue2 GetSecondary() {
        // Both conditions are checked on every call, so a cached setter is still withheld whenever
        // the accessor stops being writable or the dovu chain returns false.
        if (accessor.IsWritable() && context.fiuj().dotg().dovu()) {
            if (setter == null) {
                setter = new SetterAccessor(context, WriteValue);
            }
            return setter;
        }
        return null;
    }

    protected internal override ScriptValue2 ComputeValue() {
        return ReadValue(null);
    }

    protected internal override void NotifyValueSet(ScriptValue2 value) {
        WriteValue(null, value);
    }

    private ScriptValue2 ReadValue(ScriptValue2 unused) {
        // The value is fetched fresh from the accessor on each read and wrapped with the
        // accessor's declared value type rather than the runtime type of the result.
        object result = accessor.GetValue(context, target, memberName);
        Type type = accessor.GetValueType();
        return ScriptValue2.dpxj(context, result, type);
    }

    private void WriteValue(ScriptValue2 unused, ScriptValue2 value) {
        try {
            accessor.SetValue(context, target, memberName, value);
        } catch (Exception ex) {
            string strCompilerAnalysisMessage = ex.Message;
            ThrowHelper2.ThrowNotSupported(strCompilerAnalysisMessage);
        }
    }
}
