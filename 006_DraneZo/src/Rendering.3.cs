/*
 * Declares rendering contracts: content scopes, image info, a resource dictionary, a drawing
 * canvas, a shape factory and layers. It also defines enums for font simulation, color-profile tag
 * values and script position. GlyphCoverage, RenderState and ColorSpaceBase are the only classes,
 * and none of them has a method body. Several canvas calls come in pairs, one acting alone and one
 * taking an IGraphicsCanvas4, and the canvas also declares SaveState and RestoreState.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

[JsAccess(JsExposureKind.Internal)]
internal interface IContentScope2 : IDisposable
{
    IGraphicsCanvas GetFontState();
    ContentScopeNode GetParent();
    void SetParent(ContentScopeNode parent);
    bool IsClosed();
}

[JsAccess(JsExposureKind.Internal)]
internal interface IImageInfo : IDisposable
{
    /// <summary>
    /// Width and height are ints, while the scale factors are floats.
    /// </summary>
    ImageMatrix GetMatrix();
    int GetWidth();
    int GetHeight();
    float GetScaleX();
    float GetScaleY();
}

internal enum SimulationKind : int
{
    None = 0,
    ItalicSimulation = 1,
    BoldSimulation = 2,
    /// <summary>
    /// BoldItalicSimulation is 3, the same number as ItalicSimulation | BoldSimulation (1 | 2). The
    /// enum has no Flags attribute, and ToString on 3 gives this single name.
    /// </summary>
    BoldItalicSimulation = 3,
}

internal interface IResourceDictionary
{
    FontResources GetFontResources();
    ColorSpaceResources GetColorSpaces();
    XObjectResources GetXObjects();
    PatternResources GetPatterns();
    ResourceMap<PropertyEntry> GetProperties();
    ExtGStateResources GetExtGStates();
}

/// <summary>
/// No member has value 0, so default(ColorTagKind) matches no named tag. Some members share a
/// value: BlueColorantTag and BlueMatrixColumnTag, GreenColorantTag and GreenMatrixColumnTag, and
/// RedColorantTag and RedMatrixColumnTag. Members that share a value compare equal and cannot be
/// told apart once stored.
/// </summary>
internal enum ColorTagKind : int
{
    AtoB0Tag = 1093812784,
    AtoB1Tag = 1093812785,
    AtoB2Tag = 1093812786,
    BlueColorantTag = 1649957210,
    BlueMatrixColumnTag = 1649957210,
    BlueTrcTag = 1649693251,
    BtoA0Tag = 1110589744,
    BtoA1Tag = 1110589745,
    BtoA2Tag = 1110589746,
    CalibrationDateTimeTag = 1667329140,
    CharTargetTag = 1952543335,
    ChromaticAdaptationTag = 1667785060,
    ChromaticityTag = 1667789421,
    ColorantOrderTag = 1668051567,
    ColorantTableTag = 1668051572,
    ColorantTableOutTag = 1668050804,
    ColorimetricIntentImageStateTag = 1667852659,
    CopyrightTag = 1668313716,
    CrdInfoTag = 1668441193,
    DataTag = 1684108385,
    DateTimeTag = 1685350765,
    DeviceMfgDescTag = 1684893284,
    DeviceModelDescTag = 1684890724,
    DeviceSettingsTag = 1684371059,
    DtoB0Tag = 1144144432,
    DtoB1Tag = 1144144433,
    DtoB2Tag = 1144144434,
    DtoB3Tag = 1144144435,
    BtoD0Tag = 1110590512,
    BtoD1Tag = 1110590513,
    BtoD2Tag = 1110590514,
    BtoD3Tag = 1110590515,
    GamutTag = 1734438260,
    GrayTrcTag = 1800688195,
    GreenColorantTag = 1733843290,
    GreenMatrixColumnTag = 1733843290,
    GreenTrcTag = 1733579331,
    LuminanceTag = 1819635049,
    MeasurementTag = 1835360627,
    MediaBlackPointTag = 1651208308,
    MediaWhitePointTag = 2004119668,
    NamedColor2Tag = 1852009522,
    OutputResponseTag = 1919251312,
    PerceptualRenderingIntentGamutTag = 1919510320,
    Preview0Tag = 1886545200,
    Preview1Tag = 1886545201,
    Preview2Tag = 1886545202,
    PrintConditionTag = 1886675822,
    ProfileDescriptionTag = 1684370275,
    ProfileSequenceDescTag = 1886610801,
    ProfileSequceIdTag = 1886611812,
    Ps2Crd0Tag = 1886610480,
    Ps2Crd1Tag = 1886610481,
    Ps2Crd2Tag = 1886610482,
    Ps2Crd3Tag = 1886610483,
    Ps2CsaTag = 1886597747,
    Ps2RenderingIntentTag = 1886597737,
    RedColorantTag = 1918392666,
    RedMatrixColumnTag = 1918392666,
    RedTrcTag = 1918128707,
    SaturationRenderingIntentGamutTag = 1919510322,
    ScreeningDescTag = 1935897188,
    ScreeningTag = 1935897198,
    TechnologyTag = 1952801640,
    UcrBgTag = 1650877472,
    ViewingCondDescTag = 1987405156,
    ViewingConditionsTag = 1986618743,
}

internal sealed class GlyphCoverage : FontTableBase
{
    /// <summary>
    /// Glyph ids are ushort, so each lies between 0 and 65535. Both arrays are null until assigned.
    /// </summary>
    public ushort[] Glyphs;
    public RangeRecord[] Records;
}

internal abstract class ColorSpaceBase : ColorSpaceCore
{
    public abstract float[] GetDefaultValues();
    public abstract float[] GetRangeValues();
}

[JsAccess(JsExposureKind.Internal)]
internal interface IGraphicsCanvas2 : IDisposable
{
    IStyleProperties SaveState();
    void DrawEllipse(double x, double y, double width, double height, double angle);
    /// <summary>
    /// The counterClockwise flag is the only difference from the five-argument overload. The same
    /// holds for the two DrawBezier forms.
    /// </summary>
    void DrawEllipse(double x, double y, double width, double height, double angle, bool counterClockwise);
    void FillEllipse(double x, double y, double width, double height, double angle);
    void BeginPath();
    void CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    void SetCropBox(float x, float y, float width, float height);
    void DrawForm(RenderQuality quality);
    /// <summary>
    /// This overload also takes an IGraphicsCanvas4, as do DrawXObject, ContainsPoint, IsInside and
    /// Clip.
    /// </summary>
    void DrawForm(IGraphicsCanvas4 canvas, RenderQuality quality);
    void Stroke();
    void DrawImageData(byte[] data, ImageMatrix matrix, RectangleF bounds);
    void DrawBezier(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
    void DrawBezier(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise);
    void DrawXObject(RenderQuality quality);
    void DrawXObject(IGraphicsCanvas4 canvas, RenderQuality quality);
    void SetClipRect(float x, float y, float width, float height);
    RectangleF GetClipBounds();
    /// <summary>
    /// HitTest returns a Tuple&lt;int, int, HitRegion&gt;, the exact type that SetIndexedPosition
    /// takes as its first argument, so a hit result can be passed straight in.
    /// </summary>
    Tuple<int, int, HitRegion> HitTest(float x, float y, float width, float height);
    bool ContainsPoint(float x, float y, RenderQuality quality);
    bool ContainsPoint(IGraphicsCanvas4 canvas, float x, float y, RenderQuality quality);
    bool IsInside(float x, float y);
    bool IsInside(IGraphicsCanvas4 canvas, float x, float y);
    float MeasureText(string text);
    void SetIndexedPosition(Tuple<int, int, HitRegion> region, int x, int y);
    void TransformRect(double x, double y, double width, double height);
    void SetDashPattern(float x, float y, float width, float height);
    void RestoreState();
    void ResetClip();
    void Clip();
    void Clip(IGraphicsCanvas4 canvas);
    void SetBoundingBox(float x, float y, float width, float height);
}

internal sealed class RenderState
{
    /// <summary>
    /// scale starts at 0 and items at null, because no initializer or constructor sets them.
    /// </summary>
    private float scale;
    private List<RenderItem> items;
}

internal interface IGraphicsFactory
{
    ImageShape CreateImage(float x, float y, float width, float height, FileInfo file);
    ImageShape CreateImage(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// Takes four points as eight coordinates. The next overload takes three points.
    /// </summary>
    PathShape CreatePath(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, ShapeColor color);
    PathShape CreatePath(float x1, float y1, float x2, float y2, float x3, float y3, ShapeColor color);
    BrushShape CreateBrush(ShapeColor color, float[] values);
    BrushShape CreateBrush(ShapeColor color, ShapePoint[] points);
    FontShape CreateFont(string name, float size, float scale);
    TextShape CreateText(string text, ShapeColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextAnchor anchor);
    TextLayoutShape CreateTextLayout(string text, ShapeColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    TextLayoutShape CreateTextLayout(IList<Token> tokens, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    StrokeShape CreateStroke(string text, ShapeColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    OutlinedTextShape CreateOutlinedText(string text, ShapeColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextAnchor anchor);
    GroupShape CreateGroup(Token[] children);
    GroupShape CreateGroup(ShapePoint origin, SizeF size, Token[] children);
    ClipShape CreateClip(Token[] children);
    LayerShape CreateLayer(float x, float y, Token[] children);
    LayerShape CreateLayer(float x, float y, float width, float height, Token[] children);
    CurveShape CreateCurve(ShapeColor color, Token[] children);
    OutlineShape CreateOutline(Token[] children);
    Token GetFormat(Type type);
    bool IsOfType(Token token, Type type);
    TextShape CreateFontText(string text, FontStyle fontStyle, float fontSize, float x, float y);
    /// <summary>
    /// This int overload takes alpha first, then red, green and blue. CreateVector(255, 0, 0) has
    /// three arguments, so it binds the float overload, with each int converted to float.
    /// </summary>
    ShapeColor CreateVector(int alpha, int red, int green, int blue);
    FontStyleShape CreateFontStyle(string name, float size, FontStyle fontStyle);
    ShapePoint CreateSize(float width, float height);
    ShapeColor CreateVector(float red, float green, float blue);
    PathShape CreatePath(ShapePoint[] points, ShapeColor color);
    /// <summary>
    /// Returns System.Drawing.Color, unlike the CreateVector overloads, which return ShapeColor.
    /// </summary>
    Color CreateColor(int red, int green, int blue);
    RenderedShape Render(MetafileShape metafile, float scale);
    MetafileShape CreateEmf(MetafileData data, ShapeColor color);
}

internal enum ScriptPosition : int
{
    /// <summary>
    /// Subscript is 0, so default(ScriptPosition) is Subscript, not Regular. Set Regular explicitly
    /// where plain text is meant.
    /// </summary>
    Subscript = 0,
    Superscript = 1,
    Regular = 2,
}

internal interface ILayer : IMarker, IDisposable
{
    float GetOpacity2();
    void SetOpacity(float opacity);
    BlendSettings.BlendMode GetBlendMode();
    void SetBlendMode(BlendSettings.BlendMode mode);
    bool IsVisible2();
    void SetVisible(bool visible);
    string GetLabel2();
    void SetLabel(string label);
    IList<LayerEntry> GetEntries();
    /// <summary>
    /// SetEntries takes an IList, but Copy takes a List, so an entry list typed only as IList must
    /// be converted before it is passed to Copy.
    /// </summary>
    void SetEntries(IList<LayerEntry> entries);
    LayerTransform GetTransform();
    void SetTransform(LayerTransform transform);
    ITextMetrics GetStyle();
    void SetStyle(ITextMetrics style);
    /// <summary>
    /// Copy(null) does not compile, because null converts to both string and
    /// List&lt;LayerEntry&gt;. Cast the null to pick an overload.
    /// </summary>
    ILayer Copy(string label);
    ILayer Copy(List<LayerEntry> entries);
}
