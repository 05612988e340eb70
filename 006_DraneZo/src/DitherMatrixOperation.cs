internal sealed partial class DitherMatrixOperation : AttributeValue2 {
    /// <summary>
    /// Each attribute stays null until VisitNode meets one of that name or a setter assigns it;
    /// ApplyEntry acts only on the ones that are not null.
    /// </summary>
    private Attribute3 ditherOrigin;
    private Attribute3 deviceMatrix;
    private Attribute3 ditherMatrixDataType;
    private Attribute3 ditherMatrixSize;
    private Attribute3 ditherMatrixDepth;
    private Attribute3 textObjects;
    private Attribute3 vectorObjects;
    private Attribute3 rasterObjects;
    /// <summary>
    /// Applies the collected attributes to the graphics state reached through the context, which
    /// must also implement IIndexedCollection or the cast throws InvalidCastException. The dither
    /// origin is applied alongside anything else. After it, only the first present group among
    /// device matrix, object render modes and matrix size is applied, and the rest are skipped.
    /// </summary>
    public override void ApplyEntry(RenderContext2 context) {
        IIndexedCollection collection = (IIndexedCollection)context;
        if (ditherOrigin != null) {
            float[] origin = AttributeValue2.GetFloatPair(ditherOrigin);
            collection.GetGraphicsState().SetDitherOrigin(new System.Drawing.PointF(origin[0], origin[1]));
        }
        // A device matrix ends the method, so when one is present the render modes and the dither
        // matrix are not applied even if they were also collected.
        if (deviceMatrix != null) {
            int matrix = AttributeValue2.GetIntValue(deviceMatrix);
            // Zero selects LabelId.DeviceBest; any other value is cast straight to LabelId, so 3
            // becomes (LabelId)3.
            if (matrix == 0) {
                collection.GetGraphicsState().SetDeviceMatrix(LabelId.DeviceBest);
                return;
            }
            collection.GetGraphicsState().SetDeviceMatrix((LabelId)matrix);
            return;
        }
        // Only one halftone is updated per call, checked in the order text, vector, raster: with
        // both text and raster modes present, only the text halftone changes. Each integer is cast
        // to RenderContext.
        if (textObjects != null || vectorObjects != null || rasterObjects != null) {
            if (textObjects != null) {
                int textMode = AttributeValue2.GetIntValue(textObjects);
                collection.GetGraphicsState().GetTextHalftone().SetRenderMode((RenderContext)textMode);
                return;
            }
            if (vectorObjects != null) {
                int vectorMode = AttributeValue2.GetIntValue(vectorObjects);
                collection.GetGraphicsState().GetVectorHalftone().SetRenderMode((RenderContext)vectorMode);
                return;
            }
            // Reached only when text and vector are null, so rasterObjects is the non-null
            // attribute here.
            int rasterMode = AttributeValue2.GetIntValue(rasterObjects);
            collection.GetGraphicsState().GetRasterHalftone().SetRenderMode((RenderContext)rasterMode);
            return;
        }
        // The tile is built only when matrix data comes back, the width is a multiple of 4 and the
        // data holds exactly width times height bytes. For example, 8 by 4 with 32 bytes is
        // accepted, 6 by 2 with 12 bytes fails on width, and 8 by 4 with 30 bytes fails on length.
        // A rejected matrix leaves the graphics state unchanged.
        if (ditherMatrixSize != null) {
            int[] size = AttributeValue2.GetIntPair(ditherMatrixSize);
            int width = size[0];
            int height = size[1];
            byte[] data = ReadDitherMatrixData();
            if (data != null && width % 4 == 0 && data.Length == width * height) {
                Tile2 tile = new Tile2(width, height, data);
                collection.GetGraphicsState().SetDitherMatrix(tile);
            }
        }
    }
    /// <summary>
    /// The operator name and the code WriteTo emits both come from the number 109, so the two must
    /// change together.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetOperatorName() {
        return AttributeValue2.ToHexString(109);
    }
    /// <summary>
    /// Serialises the attributes in a fixed order that differs from the field order: the data type,
    /// size and depth come after the three object modes. The output ends with operator 109, and
    /// reordering these calls changes it.
    /// </summary>
    public override void WriteTo(Emitter4 emitter) {
        AttributeValue2.WriteAttribute(ditherOrigin, emitter);
        AttributeValue2.WriteAttribute(deviceMatrix, emitter);
        AttributeValue2.WriteAttribute(textObjects, emitter);
        AttributeValue2.WriteAttribute(vectorObjects, emitter);
        AttributeValue2.WriteAttribute(rasterObjects, emitter);
        AttributeValue2.WriteAttribute(ditherMatrixDataType, emitter);
        AttributeValue2.WriteAttribute(ditherMatrixSize, emitter);
        AttributeValue2.WriteAttribute(ditherMatrixDepth, emitter);
        emitter.WriteOperator(109);
    }
    /// <summary>
    /// Each name is tested separately, so an attribute lands in at most one field. A later
    /// attribute with the same name replaces the earlier one, and names not listed here are
    /// ignored.
    /// </summary>
    protected internal override void VisitNode(Attribute3 attribute) {
        if (attribute.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.DitherOrigin) {
            ditherOrigin = attribute;
        }
        if (attribute.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.DeviceMatrix) {
            deviceMatrix = attribute;
        }
        if (attribute.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.TextObjects) {
            textObjects = attribute;
        }
        if (attribute.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.VectorObjects) {
            vectorObjects = attribute;
        }
        if (attribute.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.RasterObjects) {
            rasterObjects = attribute;
        }
        if (attribute.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.DitherMatrixDataType) {
            ditherMatrixDataType = attribute;
        }
        if (attribute.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.DitherMatrixSize) {
            ditherMatrixSize = attribute;
        }
        if (attribute.GetAttributeName() == Aspose.Pcl.Creader.Attr.AttrName.DitherMatrixDepth) {
            ditherMatrixDepth = attribute;
        }
    }
    /// <summary>
    /// Plain accessors for the collected attributes; setting one to null makes ApplyEntry skip it.
    /// </summary>
    public Attribute3 GetDitherOrigin() {
        return ditherOrigin;
    }
    public void SetDitherOrigin(Attribute3 value) {
        ditherOrigin = value;
    }
    public Attribute3 GetDeviceMatrix() {
        return deviceMatrix;
    }
    public void SetDeviceMatrix(Attribute3 value) {
        deviceMatrix = value;
    }
    public Attribute3 GetDitherMatrixDataType() {
        return ditherMatrixDataType;
    }
    public void SetDitherMatrixDataType(Attribute3 value) {
        ditherMatrixDataType = value;
    }
    public Attribute3 GetDitherMatrixSize() {
        return ditherMatrixSize;
    }
    public void SetDitherMatrixSize(Attribute3 value) {
        ditherMatrixSize = value;
    }
    public Attribute3 GetDitherMatrixDepth() {
        return ditherMatrixDepth;
    }
    public void SetDitherMatrixDepth(Attribute3 value) {
        ditherMatrixDepth = value;
    }
    public Attribute3 GetTextObjects() {
        return textObjects;
    }
    public void SetTextObjects(Attribute3 value) {
        textObjects = value;
    }
    public Attribute3 GetVectorObjects() {
        return vectorObjects;
    }
    public void SetVectorObjects(Attribute3 value) {
        vectorObjects = value;
    }
    public Attribute3 GetRasterObjects() {
        return rasterObjects;
    }
    public void SetRasterObjects(Attribute3 value) {
        rasterObjects = value;
    }
}
