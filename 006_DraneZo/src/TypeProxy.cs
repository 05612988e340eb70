/*
 * Binds ProxiedType so its text can be read and written by member name. The registered binder is
 * kept in a static field for building string values.
 */
using System;
using System.Collections.Generic;

internal sealed partial class TypeProxy : MemberBinder {
    static TypeProxy() {
        targetType = typeof(ProxiedType);
    }
    public override void RegisterMembers() {
        RegisterMember(StringPool.Get(-969094863), MemberKind.ReadWrite);
        // GetBoundValue depends on this assignment, so it works only after RegisterMembers has
        // run.
        instance = this;
    }
    public override Type TargetType() {
        return targetType;
    }
    protected override Value InvokeMember(string name, Value target, Value[] arguments) {
        ProxiedType proxied = (ProxiedType)target.GetObject();
        // A null name, and any name not matched here, falls through to the base binder.
        if (name != null) {
            if (name == StringPool.Get(-969211502)) {
                if (proxied.GetText() != null) {
                    return CreateString(proxied.GetText());
                }
                return CreateNull();
            }
            // Both of these names set the text and expect at least one argument, whose ToString
            // result is stored.
            if (name == StringPool.Get(-969674927) || name == StringPool.Get(-969211486)) {
                proxied.SetText(arguments[0].ToString());
                return CreateUndefined();
            }
        }
        return base.InvokeMember(name, target, arguments);
    }
    protected override void CollectReferences(ReferenceNode node, Dictionary<string, bool> visited) {
        if (node != null) {
            AddReferences(node, visited);
        }
    }
    protected override void ApplyValue(Value value) {
        base.ApplyValue(value);
    }
    public static Value GetBoundValue(string value) {
        return instance.CreateString(value);
    }
    protected override Type ReferenceType() {
        return ObjectTypes.Object;
    }
}
