/*
 * Wraps a string taken from the context as index 0 of a new one-slot iir, built with a second
 * context value, and hands it back as a shy; evaluation always succeeds.
 */
using System;

[Serializable]
internal sealed class StringArgOperation : kvc {
    public override string GetTypeName() {
        return StringTable.bjbg(391230263);
    }

    public override bool Evaluate(BrushContext context) {
        string text = context.__na6e4a77498fae2c1ee69e805().__n5a1df90d75d1b1e2362b6c6b();
        iir result = new iir(1, context.__n6f272204bc70acc6d3553940());
        result.__n1d681f6f054e3c729c931ade(0, text);
        context.__n17e7d4c6d3473dfd7653e068((shy)result);
        return true;
    }
}
