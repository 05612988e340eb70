/*
 * Replaces the current drawing state's transform with the identity matrix and reports the action
 * as done.
 */
using System;
using System.Drawing.Drawing2D;

[Serializable()]
internal sealed class ResetMatrixAction : ComponentRegistry
{
    public override string GetKindName()
    {
        return "deviceASetMatrix";
    }

    public override bool Process(ExecutionContext context)
    {
        Matrix gfxmatrix = new Matrix(1, 0, 0, 1, 0, 0);
        context.GetCurrentScope().SetTransform(gfxmatrix);
        return true;
    }
}
