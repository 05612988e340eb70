/*
 * Builtin list entry with a decoded kind name; Process passes a CacheRegistry type ID to the
 * execution context and always returns true.
 */
using System;

[Serializable]
internal sealed class IntegerRecord : BuiltinObjectList {
    public override string GetKindName() {
        return StringDecoder2.GetString(1581228041);
    }

    public override bool Process(ExecutionContext input) {
        int typeID = CacheRegistry.__n0ca9155d957ededd3b084043();
        input.__n72e6ed4ee229fc2652542484(typeID);
        return true;
    }
}
