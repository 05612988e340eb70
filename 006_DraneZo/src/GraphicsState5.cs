/*
 * Holds the drawing and text state used while rendering, including line width, colours, color
 * spaces, spacing, text position and matrices. Plain getters and setters store values without
 * checking them. GetEffectiveTextMatrix and GetEffectiveFontSize combine the text matrix with the
 * current matrix. Clone builds a copy whose segment list is separate from the original's, while
 * objects such as matrices and color spaces are shared by reference.
 */
using System.Collections.Generic;
internal sealed class GraphicsState5
{
    private float lineWidth;
    private string fontName;
    private bool clipping;
    private ColorTypes.Color2 fillColor;
    private ColorTypes.Color2 strokeColor;
    private IFontHost shading;
    private float fontSize;
    private int textRenderMode;
    private DraneZo.Rectangle boundingBox;
    private IImageProcessor blendMode;
    private float wordSpacing;
    private float characterSpacing;
    private float leading;
    private double positionX;
    private double positionY;
    private AffineMatrix6 startMatrix;
    private AffineMatrix6 endMatrix;
    private IPageContent2 dashPattern;
    private ColorTypes.Color2 textColor;
    /// <summary>
    /// This is nullable, so a null value can be told apart from a limit of zero.
    /// </summary>
    private double? miterLimit;
    /// <summary>
    /// The list starts empty, so GetSegments returns a list rather than null unless SetSegments was
    /// given null.
    /// </summary>
    private System.Collections.Generic.List<PaintGroup> segments = new System.Collections.Generic.List<PaintGroup>();
    /// <summary>
    /// Both color spaces start as the shared GrayColor instance, and the horizontal scaling starts
    /// at 100.
    /// </summary>
    private IDataSource2 fillSpace = GrayColor.Instance;
    private IDataSource2 strokeSpace = GrayColor.Instance;
    private float horizontalScaling = 100f;
    /// <summary>
    /// Both matrices start from the six values (1, 0, 0, 1, 0, 0). Clone copies only the
    /// references, so a change made inside a matrix object is seen by both the original and the
    /// copy.
    /// </summary>
    private AffineMatrix6 currentMatrix = new AffineMatrix6(1d, 0d, 0d, 1d, 0d, 0d);
    private AffineMatrix6 textMatrix = new AffineMatrix6(1d, 0d, 0d, 1d, 0d, 0d);
    private float fontScale = 1f;
    public GraphicsState5()
    {
    }

    public void ApplyColorSpace(IDataSource2 colorSpace)
    {
    }

    public float GetLineWidth()
    {
        return lineWidth;
    }

    public void SetLineWidth(float width)
    {
        lineWidth = width;
    }

    public int GetTextRenderMode()
    {
        return textRenderMode;
    }

    public void SetTextRenderMode(int textRenderingMode)
    {
        textRenderMode = textRenderingMode;
    }

    public string GetFontName()
    {
        return fontName;
    }

    public void SetFontName(string name)
    {
        fontName = name;
    }

    public ColorTypes.Color2 GetFillColor()
    {
        return fillColor;
    }

    public void SetFillColor(ColorTypes.Color2 color)
    {
        fillColor = color;
    }

    public ColorTypes.Color2 GetStrokeColor()
    {
        return strokeColor;
    }

    public void SetStrokeColor(ColorTypes.Color2 strokingColor)
    {
        strokeColor = strokingColor;
    }

    public ColorTypes.Color2 GetTextColor()
    {
        return textColor;
    }

    public void SetTextColor(ColorTypes.Color2 color)
    {
        textColor = color;
    }

    public IFontHost GetShading()
    {
        return shading;
    }

    public void SetShading(IFontHost value)
    {
        shading = value;
    }

    public float GetFontSize()
    {
        return fontSize;
    }

    public void SetFontSize(float size)
    {
        fontSize = size;
    }

    public float GetFontScale()
    {
        return fontScale;
    }

    public void SetFontScale(float scale)
    {
        fontScale = scale;
    }

    public IDataSource2 GetFillSpace()
    {
        return fillSpace;
    }

    public void SetFillSpace(IDataSource2 space)
    {
        fillSpace = space;
    }

    public IDataSource2 GetStrokeSpace()
    {
        return strokeSpace;
    }

    public void SetStrokeSpace(IDataSource2 space)
    {
        strokeSpace = space;
    }

    public IImageProcessor GetBlendMode()
    {
        return blendMode;
    }

    public void SetBlendMode(IImageProcessor mode)
    {
        blendMode = mode;
    }

    public float GetHorizontalScaling()
    {
        return horizontalScaling;
    }

    public void SetHorizontalScaling(float horizontalScale)
    {
        horizontalScaling = horizontalScale;
    }

    public AffineMatrix6 GetTextMatrix()
    {
        return textMatrix;
    }

    public void SetTextMatrix(AffineMatrix6 matrix)
    {
        textMatrix = matrix;
    }

    public AffineMatrix6 GetCurrentMatrix()
    {
        return currentMatrix;
    }

    public void SetCurrentMatrix(AffineMatrix6 matrix)
    {
        currentMatrix = matrix;
    }

    public AffineMatrix6 GetStartMatrix()
    {
        return startMatrix;
    }

    public void SetStartMatrix(AffineMatrix6 matrix)
    {
        startMatrix = matrix;
    }

    public AffineMatrix6 GetEndMatrix()
    {
        return endMatrix;
    }

    public void SetEndMatrix(AffineMatrix6 matrix)
    {
        endMatrix = matrix;
    }

    public float GetWordSpacing()
    {
        return wordSpacing;
    }

    public void SetWordSpacing(float spacing)
    {
        wordSpacing = spacing;
    }

    public float GetCharacterSpacing()
    {
        return characterSpacing;
    }

    public void SetCharacterSpacing(float spacing)
    {
        characterSpacing = spacing;
    }

    public float GetLeading()
    {
        return leading;
    }

    public void SetLeading(float value)
    {
        leading = value;
    }

    public bool IsClipping()
    {
        return clipping;
    }

    public void SetClipping(bool value)
    {
        clipping = value;
    }

    internal double GetPositionX()
    {
        return positionX;
    }

    internal void SetPositionX(double x)
    {
        positionX = x;
    }

    internal double GetPositionY()
    {
        return positionY;
    }

    internal void SetPositionY(double y)
    {
        positionY = y;
    }

    internal IPageContent2 GetDashPattern()
    {
        return dashPattern;
    }

    internal void SetDashPattern(IPageContent2 pattern)
    {
        dashPattern = pattern;
    }

    internal DraneZo.Rectangle GetBoundingBox()
    {
        return boundingBox;
    }

    internal void SetBoundingBox(DraneZo.Rectangle rect)
    {
        boundingBox = rect;
    }

    /// <summary>
    /// The result is the text matrix multiplied by the current matrix, in that order. The order
    /// matters because swapping the operands gives a different matrix in general.
    /// </summary>
    internal AffineMatrix6 GetEffectiveTextMatrix()
    {
        AffineMatrix6 matrix = textMatrix;
        // When no text matrix is set, a new default matrix is used in its place, so this method
        // never returns null.
        if (matrix == null)
        {
            matrix = new AffineMatrix6();
        }

        // When the current matrix is null, the text matrix, or the default matrix that replaces
        // it, is returned unchanged.
        if (currentMatrix != null)
        {
            matrix = matrix.Multiply(currentMatrix);
        }

        return matrix;
    }

    public System.Collections.Generic.List<PaintGroup> GetSegments()
    {
        return segments;
    }

    public void SetSegments(System.Collections.Generic.List<PaintGroup> value)
    {
        // The list passed in is stored as it is, so the caller and this state share it until Clone
        // makes a separate copy.
        segments = value;
    }

    internal double? GetMiterLimit()
    {
        return miterLimit;
    }

    internal void SetMiterLimit(double? x)
    {
        miterLimit = x;
    }

    /// <summary>
    /// The listed fields are assigned to a new instance. Fields that are not listed keep the
    /// defaults set by the field initialisers.
    /// </summary>
    internal GraphicsState5 Clone()
    {
        var result = new GraphicsState5()
        {
            lineWidth = lineWidth,
            textRenderMode = textRenderMode,
            leading = leading,
            fontScale = fontScale,
            shading = shading,
            fontName = fontName,
            fontSize = fontSize,
            fillSpace = fillSpace,
            strokeSpace = strokeSpace,
            horizontalScaling = horizontalScaling,
            textMatrix = textMatrix,
            currentMatrix = currentMatrix,
            wordSpacing = wordSpacing,
            positionX = positionX,
            positionY = positionY,
            endMatrix = endMatrix,
            startMatrix = startMatrix,
            dashPattern = dashPattern,
            segments = new System.Collections.Generic.List<PaintGroup>(segments),
            miterLimit = miterLimit,
            textColor = textColor
        };
        return result;
    }

    /// <summary>
    /// Both matrices must be set, because their getters are called without a null check. The result
    /// is the font size times (text C × current B + text D × current D). For example, size 10 with
    /// text C 0 and D 2, and current B 0 and D 1.5, gives 10 × (0 + 3) = 30.
    /// </summary>
    internal double GetEffectiveFontSize()
    {
        return fontSize * ((textMatrix.GetC() * currentMatrix.GetB()) + (textMatrix.GetD() * currentMatrix.GetD()));
    }
}
