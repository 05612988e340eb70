/*
 * Execute calls PaintBackground on the object returned by stack.__n9ceaa4ac80af10b144b7e2f3() and
 * always returns true.
 */
using System;

[Serializable]
internal sealed class FlushRule : ThrowingNode {
    public override string RuleName() {
        return StringTable5.Lookup(-845028341);
    }
    public override bool Execute(EvalStack stack) {
        stack.__n9ceaa4ac80af10b144b7e2f3().PaintBackground();
        return true;
    }
}
