/*
 * Command that resets the graphics state's transform to the identity matrix, with unit scale, no
 * shear and no offset, and reports success.
 */
using System;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class IdentityTransformCommand : CommandBase4
{
    public override string GetName()
    {
        return StringTable5.Lookup(-845025746);
    }

    public override bool Execute(EvalStack a)
    {
        Matrix matrix = new Matrix(1, 0, 0, 1, 0, 0);
        a.GetGraphicsState().SetTransform(matrix);
        return true;
    }
}
