/*
 * Fills the current path under the alternate (even-odd) rule, then starts a new empty path so
 * later drawing does not reuse it, pops a marker and reports success.
 */
using System;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class FillPathCommand : ItemProvider2 {
    public override string GetKindName() {
        return StringDecoder2.GetString(1580226485);
    }

    public override bool Process(ExecutionContext a) {
        a.GetCurrentScope().GetPath().SetFillMode(FillMode.Alternate);
        DrawingState f = a.GetCurrentScope();
        f.FillPath(a);
        a.GetCurrentScope().CreatePath();
        a.TryPopMarker();
        bool i = true;
        return i;
    }
}
