/*
 * A PDF graphics-state resource of kind ExtGState holding stroke and fill alpha, both starting
 * fully opaque at 1. Write registers the object with the writer and emits a dictionary with its
 * type name. The dictionary also carries /CA for stroke alpha and /ca for fill alpha.
 */
using System;

internal sealed class TransparencyState : SectionNode {
    private float strokeAlpha = 1f;
    private float fillAlpha = 1f;

    internal TransparencyState(BlockContext context) : base(context) {
    }

    public override void Write(StringTableWriter writer) {
        // Registers this object with the writer before the dictionary opens, so the entry exists
        // before any keys are written.
        writer.AddEntry(this);
        writer.mow();
        writer.mov("/Type", "/ExtGState");
        // When this holds, both keys get the opaque default 1 instead of the stored alphas.
        if (sheet.sxu()) {
            writer.mos("/CA", 1f);
            writer.mos("/ca", 1f);
        } else {
            writer.mos("/CA", strokeAlpha);
            writer.mos("/ca", fillAlpha);
        }
        writer.mox();
        writer.WriteEnd();
    }

    internal bool IsEqualTo(TransparencyState other) {
        // Uses exact float equality. A null argument gives false.
        return other != null && strokeAlpha == other.strokeAlpha && fillAlpha == other.fillAlpha;
    }

    internal override ResourceKind GetKind() {
        return ResourceKind.ExtGState;
    }

    internal float GetStrokeAlpha() {
        return strokeAlpha;
    }

    internal void SetStrokeAlpha(float value) {
        strokeAlpha = value;
    }

    internal float GetFillAlpha() {
        return fillAlpha;
    }

    internal void SetFillAlpha(float value) {
        fillAlpha = value;
    }
}
