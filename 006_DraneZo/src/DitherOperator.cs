/*
 * A graphics operator that holds up to eight dithering parameters as node bindings, applies them
 * to the current row of a table model, and serializes them. ApplyAttribute fills the fields from
 * parsed bindings. Accept reads them back and sets the origin, the mode, a per-object algorithm or
 * a dither matrix. WriteTo emits every binding followed by the operator byte 109, the same code
 * that GetKey renders as hex.
 */
using System;
using System.Drawing;

internal sealed class DitherOperator : GraphicsObjectBase
{
    private NodeBinding2 ditherOrigin;
    private NodeBinding2 deviceMatrix;
    private NodeBinding2 ditherMatrixDataType;
    private NodeBinding2 ditherMatrixSize;
    private NodeBinding2 ditherMatrixDepth;
    private NodeBinding2 textObjects;
    private NodeBinding2 vectorObjects;
    private NodeBinding2 rasterObjects;

    /// <summary>
    /// The origin is applied first whenever it is present and does not stop the later steps; after
    /// that, at most one of the mode, object-algorithm and matrix groups is applied, in that
    /// priority order.
    /// </summary>
    public override void Accept(IGraphicsContext3 req)
    {
        // The context must also be an ITableModel, or this cast throws.
        var ops = (ITableModel)req;
        if (ditherOrigin != null)
        {
            var pat = GetPointValues(ditherOrigin);
            ops.CurrentRow().SetOrigin(new PointF(pat[0], pat[1]));
        }

        if (deviceMatrix != null)
        {
            var fillRule = GetIntScalar(deviceMatrix);
            // A mode of 0 is widened to ModeFlags.All; any other integer is cast straight to
            // ModeFlags.
            if (fillRule == 0)
            {
                ops.CurrentRow().SetMode(ModeFlags.All);
                return;
            }

            ops.CurrentRow().SetMode((ModeFlags)fillRule);
            return;
        }

        if (textObjects != null || vectorObjects != null || rasterObjects != null)
        {
            // Only the first present binding among text, vector and raster is used; the others are
            // ignored for this call.
            if (textObjects != null)
            {
                var alphaF1 = GetIntScalar(textObjects);
                ops.CurrentRow().GetTextSettings().SetAlgorithm((DitherAlgorithm)alphaF1);
                return;
            }

            if (vectorObjects != null)
            {
                var alphaF2 = GetIntScalar(vectorObjects);
                ops.CurrentRow().GetVectorSettings().SetAlgorithm((DitherAlgorithm)alphaF2);
                return;
            }

            var alphaF3 = GetIntScalar(rasterObjects);
            ops.CurrentRow().GetRasterSettings().SetAlgorithm((DitherAlgorithm)alphaF3);
            return;
        }

        if (ditherMatrixSize != null)
        {
            var size = GetPointIntValues(ditherMatrixSize);
            int width1 = size[0];
            int height = size[1];
            var data = GetBytes();
            // The matrix is set only when byte data exists, the width is a multiple of 4 and the
            // data holds exactly width times height bytes. For example, an 8 by 4 matrix needs 32
            // bytes, and any mismatch leaves the row's matrix untouched without an error.
            if (data != null && width1 % 4 == 0 && data.Length == width1 * height)
            {
                var matrix = new Chunk(width1, height, data);
                ops.CurrentRow().SetDitherMatrix(matrix);
            }
        }
    }

    public override String GetKey()
    {
        return ToHexString(109);
    }

    public override void WriteTo(CompactBinaryWriter list)
    {
        // Bindings are written in this fixed order, which differs from the field declaration
        // order, and the trailing byte 109 closes the operator.
        WriteAttribute(ditherOrigin, list);
        WriteAttribute(deviceMatrix, list);
        WriteAttribute(textObjects, list);
        WriteAttribute(vectorObjects, list);
        WriteAttribute(rasterObjects, list);
        WriteAttribute(ditherMatrixDataType, list);
        WriteAttribute(ditherMatrixSize, list);
        WriteAttribute(ditherMatrixDepth, list);
        list.WriteByte(109);
    }

    /// <summary>
    /// Each parameter check is independent, so a binding lands in the field whose parameter it
    /// matches, and a later binding for the same parameter replaces the earlier one. A binding that
    /// matches none of the listed parameters is ignored.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 lst)
    {
        if (lst.GetLink() == PclParameter.DitherOrigin)
        {
            ditherOrigin = lst;
        }

        if (lst.GetLink() == PclParameter.DeviceMatrix)
        {
            deviceMatrix = lst;
        }

        if (lst.GetLink() == PclParameter.TextObjects)
        {
            textObjects = lst;
        }

        if (lst.GetLink() == PclParameter.VectorObjects)
        {
            vectorObjects = lst;
        }

        if (lst.GetLink() == PclParameter.RasterObjects)
        {
            rasterObjects = lst;
        }

        if (lst.GetLink() == PclParameter.DitherMatrixDataType)
        {
            ditherMatrixDataType = lst;
        }

        if (lst.GetLink() == PclParameter.DitherMatrixSize)
        {
            ditherMatrixSize = lst;
        }

        if (lst.GetLink() == PclParameter.DitherMatrixDepth)
        {
            ditherMatrixDepth = lst;
        }
    }

    /// <summary>
    /// These accessors expose the raw bindings, and the setters bypass ApplyAttribute's parameter
    /// matching.
    /// </summary>
    public NodeBinding2 GetDitherOrigin()
    {
        return this.ditherOrigin;
    }

    public void SetDitherOrigin(NodeBinding2 value)
    {
        this.ditherOrigin = value;
    }

    public NodeBinding2 GetDeviceMatrix()
    {
        return this.deviceMatrix;
    }

    public void SetDeviceMatrix(NodeBinding2 value)
    {
        this.deviceMatrix = value;
    }

    public NodeBinding2 GetDitherMatrixDataType()
    {
        return this.ditherMatrixDataType;
    }

    public void SetDitherMatrixDataType(NodeBinding2 value)
    {
        this.ditherMatrixDataType = value;
    }

    public NodeBinding2 GetDitherMatrixSize()
    {
        return this.ditherMatrixSize;
    }

    public void SetDitherMatrixSize(NodeBinding2 value)
    {
        this.ditherMatrixSize = value;
    }

    public NodeBinding2 GetDitherMatrixDepth()
    {
        return this.ditherMatrixDepth;
    }

    public void SetDitherMatrixDepth(NodeBinding2 value)
    {
        this.ditherMatrixDepth = value;
    }

    public NodeBinding2 GetTextObjects()
    {
        return this.textObjects;
    }

    public void SetTextObjects(NodeBinding2 value)
    {
        this.textObjects = value;
    }

    public NodeBinding2 GetVectorObjects()
    {
        return this.vectorObjects;
    }

    public void SetVectorObjects(NodeBinding2 value)
    {
        this.vectorObjects = value;
    }

    public NodeBinding2 GetRasterObjects()
    {
        return this.rasterObjects;
    }

    public void SetRasterObjects(NodeBinding2 value)
    {
        this.rasterObjects = value;
    }
}
