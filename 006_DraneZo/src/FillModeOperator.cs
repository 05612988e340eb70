using System;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class FillModeOperator : ElementSet
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580220531);
    }

    /// <summary>
    /// Works on a clone so that any other holder of the previous path keeps its fill mode.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        PathBuilder15 path = (PathBuilder15)context.GetCurrentScope().GetPath().Clone();
        // Alternate is the even-odd rule.
        path.SetFillMode(FillMode.Alternate);
        context.GetCurrentScope().SetPath(path);
        return true;
    }
}
