/*
 * Stroke style that mirrors each setting into the operator writer of a page, reached through
 * page.gzvd. Cap style, join, miter limit and dash offset are stored in the base and then written
 * as operators. Start and end caps end the path state and are written through StyleWriter.bxvq.
 * Transforms are written as matrix operators, and SetTransform first undoes the stored transform
 * by writing its inverse, then applies a y-axis flip by the page height. The page and path state
 * must be set before any setter that writes.
 */
using System.Drawing.Drawing2D;

/// <summary>
/// Stroke style that writes its state changes into the operators of a page.
/// </summary>
internal sealed class PdfPageStateAdapter : StrokeStyle
{
    #region Fields

    private DraneZo.Page page;

    /// <summary>
    /// When true, SetTransform only stores the matrix and writes no operators.
    /// </summary>
    private bool customized;

    /// <summary>
    /// Ended before each cap is written and then passed to StyleWriter.
    /// </summary>
    private ITransactionScope pathState;

    /// <summary>
    /// Only stored and returned; nothing in this class reads it.
    /// </summary>
    private int depth;

    #endregion

    #region Properties

    internal bool IsCustomized()
    {
        return customized;
    }

    internal void SetCustomized(bool value)
    {
        customized = value;
    }

    internal ITransactionScope GetPathState()
    {
        return pathState;
    }

    internal void SetPathState(ITransactionScope value)
    {
        pathState = value;
    }

    internal int GetDepth()
    {
        return depth;
    }

    internal void SetDepth(int value)
    {
        depth = value;
    }

    internal DraneZo.Page GetPage()
    {
        return page;
    }

    internal void SetPage(DraneZo.Page value)
    {
        page = value;
    }

    #endregion

    #region Line State

    public override BrushPaint GetStartCap()
    {
        return base.GetStartCap();
    }

    public override void SetStartCap(BrushPaint value)
    {
        GetPathState().End();
        StyleWriter.bxvq(value, false, page.gzvd.__nf593c71460531ae229b66f19(), GetTransform(), GetPathState());
        base.SetStartCap(value);
    }

    public override LineCap __nacbac3b8e5cdc2a11f47a6e6()
    {
        return base.__nacbac3b8e5cdc2a11f47a6e6();
    }

    /// <summary>
    /// Sets the style of endpoints used in stroking operations for paths. 
    /// </summary>
    public override void SetLineCap(LineCap value)
    {
        base.SetLineCap(value);
        // Square maps to ProjectingSquare and Round maps to Round. Every other cap, such as Flat
        // or Triangle, falls back to Butt.
        LineCapCode ret = LineCapCode.Butt;
        if (value == LineCap.Square)
        {
            ret = LineCapCode.ProjectingSquare;
        }
        else { if (value == LineCap.Round) { ret = LineCapCode.Round; } }

        page.gzvd.__nf593c71460531ae229b66f19().__n675e19280abedf04190d2887().__n042257a84b034c9dd10255ab(ret);
    }

    public override LineJoin GetLineJoin()
    {
        return base.GetLineJoin();
    }

    /// <summary>
    /// Sets the style of joining used in stroking operations for paths. 
    /// </summary>
    public override void __nb0cfa170f5337ee41cfea298(LineJoin value)
    {
        base.__nb0cfa170f5337ee41cfea298(value);
        // Bevel and Round map directly; every other join falls back to Miter.
        LineJoinCode ret = LineJoinCode.Miter;
        if (value == LineJoin.Bevel)
        {
            ret = LineJoinCode.Bevel;
        }
        else { if (value == LineJoin.Round) { ret = LineJoinCode.Round; } }

        page.gzvd.__nf593c71460531ae229b66f19().__n675e19280abedf04190d2887().__n393c4a180c1d250bac9a5c94(ret);
    }

    public override float GetMiterLimit()
    {
        return base.GetMiterLimit();
    }

    /// <summary>
    /// Sets the miter limit used for stroking operations. 
    /// </summary>
    public override void SetMiterLimit(float value)
    {
        base.SetMiterLimit(value);
        // The value is written unchanged, with no range check.
        page.gzvd.__nf593c71460531ae229b66f19().__n675e19280abedf04190d2887().__n43601c545cde1b9058a6330c(value);
    }

    public override float GetDashOffset()
    {
        return base.GetDashOffset();
    }

    public override void SetDashOffset(float value)
    {
        base.SetDashOffset(value);
        page.gzvd.__nf593c71460531ae229b66f19().__n675e19280abedf04190d2887().__n03d6409225336289d695b44a(value);
    }

    public override BrushPaint GetEndCap()
    {
        return base.GetEndCap();
    }

    public override void SetEndCap(BrushPaint value)
    {
        GetPathState().End();
        StyleWriter.bxvq(value, true, page.gzvd.__nf593c71460531ae229b66f19(), GetTransform(), GetPathState());
        base.SetEndCap(value);
    }

    #endregion

    #region Matrix Transforms

    public override void ApplyTransform(Matrix value)
    {
        // Elements holds six values in the order m11, m12, m21, m22, dx, dy, which are written
        // directly as an operator.
        float[] matrix = value.Elements;
        page.gzvd.__nf593c71460531ae229b66f19().__n675e19280abedf04190d2887().__nf5c406f47d10dd49ad9661e0(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]);

        // Multiply prepends by default, so the stored matrix becomes value times stored. The clone
        // keeps the caller's matrix from being changed later.
        if (base.GetTransform() != null)
        {
            base.GetTransform().Multiply(value);
            return;
        }
        base.SetTransform(value.Clone());
    }

    public override Matrix GetTransform()
    {
        return base.GetTransform();
    }

    public override void SetTransform(Matrix value)
    {
        if (IsCustomized())
        {
            base.SetTransform(value);
            return;
        }

        // When the stored transform is null, identity or not invertible, no inverse is written.
        if ((base.GetTransform() != null) &&
            !(base.GetTransform().IsIdentity) &&
            base.GetTransform().IsInvertible)
        {
            base.GetTransform().Invert();
            float[] inverse = base.GetTransform().Elements;
            page.gzvd.__nf593c71460531ae229b66f19().__n675e19280abedf04190d2887().__nf5c406f47d10dd49ad9661e0(inverse[0], inverse[1], inverse[2], inverse[3], inverse[4], inverse[5]);
        }

        // Compensate for the y-axis flip.
        Matrix compensateYMatrix = new Matrix(1f, 0f, 0f, -1f, 0f,
            (float)page.gzwz().Height);
        // After the prepend, value is applied first and the flip second. With page height 800 and
        // an identity value, the result is (1, 0, 0, -1, 0, 800), which maps y 100 to 700.
        compensateYMatrix.Multiply(value);
        float[] matrix = compensateYMatrix.Elements;
        page.gzvd.__nf593c71460531ae229b66f19().__n675e19280abedf04190d2887().__nf5c406f47d10dd49ad9661e0(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]);

        // The flipped matrix is stored, so the next SetTransform writes its inverse.
        base.SetTransform(compensateYMatrix);
    }

    #endregion
}
