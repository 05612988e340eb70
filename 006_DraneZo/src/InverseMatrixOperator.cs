/// <summary>
/// Maps a point back through the inverse of a matrix and pushes the result as two doubles, x then
/// y. The matrix comes either from the object returned by eval.__n9ceaa4ac80af10b144b7e2f3 or from
/// a six-element array operand lying above the coordinates.
/// </summary>
[System.Serializable]
internal sealed class InverseMatrixOperator : CommandBase4
{
    private bool initialized;

    public InverseMatrixOperator()
    {
        // initialized is false in every new instance, so the operand types are set on each
        // construction.
        if (!initialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-845026195);
    }

    private void InitializeOperandTypes()
    {
        coxn = new System.Type[] { typeof(DocumentItem) };
    }

    public override bool Execute(EvalStack eval)
    {
        float x, y;
        System.Drawing.Drawing2D.Matrix matrix;
        bool ownsMatrix = false;
        float[] mtrx;
        if (eval.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase)))
        {
            y = eval.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            x = eval.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            matrix = eval.__n9ceaa4ac80af10b144b7e2f3().__n769b161919cf7ed002c3ab96();
        }
        else if (eval.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ValueList3)))
        {
            mtrx = eval.PeekAsOperation().ToFloatArray();
            y = eval.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            x = eval.PeekAsStringValue().__n45e1e132ab7d4f0057d922af();
            // The array must hold at least six values in Matrix element order. For example,
            // 2,0,0,2,0,0 maps the point (4,6) to (2,3).
            matrix = new System.Drawing.Drawing2D.Matrix(mtrx[0], mtrx[1], mtrx[2], mtrx[3], mtrx[4], mtrx[5]);
            ownsMatrix = true;
        }
        else
        {
            DocumentItem.ReportError(eval, new UnsupportedError());
            return true;
        }

        if (matrix.IsInvertible)
        {
            // Inverting a clone leaves the source matrix unchanged. A matrix that is not
            // invertible pushes nothing and reports FormatError instead.
            System.Drawing.Drawing2D.Matrix invertedMatrix = matrix.Clone();
            invertedMatrix.Invert();
            System.Drawing.PointF[] points = new System.Drawing.PointF[] { new System.Drawing.PointF(x, y) };
            invertedMatrix.TransformPoints(points);
            invertedMatrix.Dispose();
            eval.Push((double)points[0].X);
            eval.Push((double)points[0].Y);
        }
        else
        {
            DocumentItem.ReportError(eval, new FormatError());
        }

        // Only the matrix built here is disposed; the one taken from eval is not.
        if (ownsMatrix)
        {
            matrix.Dispose();
        }
        return true;
    }

}
