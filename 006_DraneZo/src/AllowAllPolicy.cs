/*
 * A policy whose ThrowUnsupported check returns true for every stack, whatever it holds.
 */
using System;

[Serializable]
internal sealed class AllowAllPolicy : ItemCollection6 {
    public override string GetTypeName() {
        return StringTable5.Lookup(-845033165);
    }
    public override bool ThrowUnsupported(EvalStack stack) {
        return true;
    }
}
