/*
 * Holds the mutable graphics state used while content operators are interpreted: the transform,
 * the fill and stroke color spaces and colors, line style, dash pattern, rendering intent, alpha,
 * blend mode, and references to several state objects. The constructor sets every scalar default
 * and the color defaults, and the remaining object-valued fields stay null until a parameter set
 * supplies them. Callers change the state through ApplyColorOperator for color operators,
 * ApplyGraphicsStateParameters for a parameter dictionary, and ApplyTransform for the matrix,
 * while RecordOperator forwards path-related operators to the clip recorder together with the
 * current matrix. Clone produces the copy that a save operation would push.
 */
using System;
using System.Collections.Generic;

using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Is copied through Clone, which deep-copies only the matrix, the dash pattern and the clip
/// recorder, so every other reference field is shared between a state and its copies.
/// </summary>
internal sealed class GraphicsState2 : ICloneable
{
    /// <summary>
    /// The three arguments are stored as given, and colorSpaces may be null because
    /// ResolveColorSpace checks it before any lookup.
    /// </summary>
    internal GraphicsState2(INamedValueMap colorSpaces, IOptionHolder optionHolder, DraneZo.Resources resources)
    {
        this.colorSpaces = colorSpaces;
        this.optionHolder = optionHolder;
        this.resources = resources;
        SetOperatorRecorder(new ClipPathState());
        SetFillColorSpace(deviceRgb);
        // The color space must be set before this line, because the initial fill color is read
        // from that space's GetDecodeParms; swapping the two calls would read a null space.
        SetFillColor(GetFillColorSpace().GetDecodeParms());
        SetStrokeColorSpace(deviceRgb);
        // Follows the same order as the fill pair above: the space is set first, then its default
        // color is taken from it.
        SetStrokeColor(GetStrokeColorSpace().GetDecodeParms());
        SetLineWidth(1);
        SetLineCap(DraneZo.Operators.LineCap.ButtCap);
        SetLineJoin(DraneZo.Operators.LineJoin.MiterJoin);
        SetMiterLimit(10);
        // Starts from the shared empty pattern, so a new state and a state with an empty dash
        // array both report no dashes and phase 0.
        SetDashPattern(emptyDashPattern);
        SetRenderingIntent(RenderingIntent2.RelativeColorimetric);
        SetFlatness(1);
        SetBlendMode(DraneZo.BlendMode.Normal);
        SetFillAlpha(1);
        SetStrokeAlpha(1);
        // A new Matrix is assigned here, so each state starts with its own transform instance.
        SetCtm(new DraneZo.Matrix());
    }

    private readonly INamedValueMap colorSpaces;
    private readonly IOptionHolder optionHolder;
    private readonly DraneZo.Resources resources;

    /// <summary>
    /// These device color spaces are created once per process and shared by every instance, so
    /// identical device operators always install the same processor object.
    /// </summary>
    private static IImageProcessor deviceRgb = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB);
    private static IImageProcessor deviceGray = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceGray);
    private static IImageProcessor deviceCmyk = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceCMYK);
    /// <summary>
    /// Is shared by every new state, and Clone copies the dash array so that a clone never returns
    /// the same array this instance does.
    /// </summary>
    private static GraphicsState2.DashPattern emptyDashPattern = new GraphicsState2.DashPattern(new int[0], 0);

    private DraneZo.Matrix ctm;
    public DraneZo.Matrix GetCtm() => this.ctm;
    private void SetCtm(DraneZo.Matrix value) { this.ctm = value; }
    private ClipPathState operatorRecorder;
    public ClipPathState GetOperatorRecorder() => this.operatorRecorder;
    private void SetOperatorRecorder(ClipPathState value) { this.operatorRecorder = value; }
    private DocumentNodeBase fillPattern;
    public DocumentNodeBase GetFillPattern() => this.fillPattern;
    private void SetFillPattern(DocumentNodeBase value) { this.fillPattern = value; }
    private DocumentNodeBase strokePattern;
    public DocumentNodeBase GetStrokePattern() => this.strokePattern;
    private void SetStrokePattern(DocumentNodeBase value) { this.strokePattern = value; }
    private IDataSource2 fillColor;
    public IDataSource2 GetFillColor() => this.fillColor;
    private void SetFillColor(IDataSource2 value) { this.fillColor = value; }
    private IImageProcessor fillColorSpace;
    public IImageProcessor GetFillColorSpace() => this.fillColorSpace;
    private void SetFillColorSpace(IImageProcessor value) { this.fillColorSpace = value; }
    private IImageProcessor strokeColorSpace;
    public IImageProcessor GetStrokeColorSpace() => this.strokeColorSpace;
    private void SetStrokeColorSpace(IImageProcessor value) { this.strokeColorSpace = value; }
    private IDataSource2 strokeColor;
    public IDataSource2 GetStrokeColor() => this.strokeColor;
    private void SetStrokeColor(IDataSource2 value) { this.strokeColor = value; }
    private double lineWidth;
    public double GetLineWidth() => this.lineWidth;
    private void SetLineWidth(double value) { this.lineWidth = value; }
    private DraneZo.Operators.LineCap lineCap;
    public DraneZo.Operators.LineCap GetLineCap() => this.lineCap;
    private void SetLineCap(DraneZo.Operators.LineCap value) { this.lineCap = value; }
    private DraneZo.Operators.LineJoin lineJoin;
    public DraneZo.Operators.LineJoin GetLineJoin() => this.lineJoin;
    private void SetLineJoin(DraneZo.Operators.LineJoin value) { this.lineJoin = value; }
    private double miterLimit;
    public double GetMiterLimit() => this.miterLimit;
    private void SetMiterLimit(double value) { this.miterLimit = value; }
    private GraphicsState2.DashPattern dashPattern;
    public GraphicsState2.DashPattern GetDashPattern() => this.dashPattern;
    private void SetDashPattern(GraphicsState2.DashPattern value) { this.dashPattern = value; }
    private RenderingIntent2 renderingIntent;
    public RenderingIntent2 GetRenderingIntent() => this.renderingIntent;
    private void SetRenderingIntent(RenderingIntent2 value) { this.renderingIntent = value; }
    private double flatness;
    public double GetFlatness() => this.flatness;
    private void SetFlatness(double value) { this.flatness = value; }
    private bool strokeAdjust;
    public bool GetStrokeAdjust() => this.strokeAdjust;
    internal void SetStrokeAdjust(bool value) { this.strokeAdjust = value; }
    private int renderMode;
    public int GetRenderMode() => this.renderMode;
    internal void SetRenderMode(int value) { this.renderMode = value; }
    private bool overprintFill;
    public bool GetOverprintFill() => this.overprintFill;
    internal void SetOverprintFill(bool value) { this.overprintFill = value; }
    private DraneZo.BlendMode blendMode;
    public DraneZo.BlendMode GetBlendMode() => this.blendMode;
    internal void SetBlendMode(DraneZo.BlendMode value) { this.blendMode = value; }
    private double fillAlpha;
    public double GetFillAlpha() => this.fillAlpha;
    internal void SetFillAlpha(double value) { this.fillAlpha = value; }
    private double strokeAlpha;
    public double GetStrokeAlpha() => this.strokeAlpha;
    internal void SetStrokeAlpha(double value) { this.strokeAlpha = value; }
    private bool textKnockout;
    public bool GetTextKnockout() => this.textKnockout;
    internal void SetTextKnockout(bool value) { this.textKnockout = value; }
    private IDoubleSeries textState;
    public IDoubleSeries GetTextState() => this.textState;
    internal void SetTextState(IDoubleSeries value) { this.textState = value; }
    private IStreamObject softMask;
    public IStreamObject GetSoftMask() => this.softMask;
    internal void SetSoftMask(IStreamObject value) { this.softMask = value; }
    private IDoubleSeries fallbackTextState;
    public IDoubleSeries GetFallbackTextState() => this.fallbackTextState;
    internal void SetFallbackTextState(IDoubleSeries value) { this.fallbackTextState = value; }
    private IStreamObject transferFunction;
    public IStreamObject GetTransferFunction() => this.transferFunction;
    internal void SetTransferFunction(IStreamObject value) { this.transferFunction = value; }
    private IStreamObject halftone;
    public IStreamObject GetHalftone() => this.halftone;
    internal void SetHalftone(IStreamObject value) { this.halftone = value; }
    private IStreamObject overprintObject;
    public IStreamObject GetOverprintObject() => this.overprintObject;
    internal void SetOverprintObject(IStreamObject value) { this.overprintObject = value; }
    private IStreamObject fontObject;
    public IStreamObject GetFontObject() => this.fontObject;
    internal void SetFontObject(IStreamObject value) { this.fontObject = value; }
    private INumericValue extraSettings;
    public INumericValue GetExtraSettings() => this.extraSettings;
    internal void SetExtraSettings(INumericValue value) { this.extraSettings = value; }
    private IStreamObject patternObject;
    public IStreamObject GetPatternObject() => this.patternObject;
    internal void SetPatternObject(IStreamObject value) { this.patternObject = value; }
    private IFlagValue extraObject;
    public IFlagValue GetExtraObject() => this.extraObject;
    internal void SetExtraObject(IFlagValue value) { this.extraObject = value; }

    /// <summary>
    /// Serves as a scratch buffer for the device color operators, with four slots so a CMYK value
    /// fits; it is cleared before each use and then passed to CreateColorWithCache.
    /// </summary>
    private double[] colorComponents = new double[4];

    /// <summary>
    /// Replaces the current matrix outright instead of multiplying it, so the caller must pass the
    /// already combined transform.
    /// </summary>
    public void ApplyTransform(DraneZo.Matrix value)
    {
        this.SetCtm(value);
    }

    /// <summary>
    /// Passes the current matrix together with the operator, so the recorder sees it in the
    /// coordinate system that was active when it ran; call ApplyTransform first if the operator
    /// should use a new transform.
    /// </summary>
    internal void RecordOperator(DraneZo.Operator op)
    {
        this.GetOperatorRecorder().ApplyOperator(op, this.GetCtm());
    }

    /// <summary>
    /// Copies each scalar entry only when its getter returns non-null and HasFme() is false, so
    /// absent entries leave the earlier value in place.
    /// </summary>
    internal void ApplyGraphicsStateParameters(IPropertyBag gs)
    {
        if (gs.GetLineWidth() != null && (!gs.GetLineWidth().HasFme()))
        {
            this.SetLineWidth(gs.GetLineWidth().DoubleValue());
        }

        if (gs.GetSecondaryStyle() != null && (!gs.GetSecondaryStyle().HasFme()))
        {
            // The integer is cast straight to the enum by ToLineCap without a range check.
            this.SetLineCap(this.ToLineCap(gs.GetSecondaryStyle().IntValue()));
        }

        if (gs.GetTertiaryStyle() != null && (!gs.GetTertiaryStyle().HasFme()))
        {
            this.SetLineJoin(this.ToLineJoin(gs.GetTertiaryStyle().IntValue()));
        }

        if (gs.GetInheritedStyle() != null && (!gs.GetInheritedStyle().HasFme()))
        {
            this.SetMiterLimit(gs.GetInheritedStyle().DoubleValue());
        }

        if (gs.GetPrimaryColor() != null && (!gs.GetPrimaryColor().HasFme()))
        {
            // Passes the whole item list to ToDashPattern, which expects the dash array as the
            // first item and an optional phase as the second.
            List<IStreamObject> dashArray = gs.GetPrimaryColor().GetItems();
            this.SetDashPattern(this.ToDashPattern(dashArray));
        }

        if (gs.GetPrimaryDefinition() != null && (!gs.GetPrimaryDefinition().HasFme()))
        {
            // A resolved name that ToRenderingIntent does not recognise falls back to
            // RelativeColorimetric, and it does not keep the previous intent.
            string intent = gs.GetPrimaryDefinition().Resolve();
            this.SetRenderingIntent(this.ToRenderingIntent(intent));
        }

        if (gs.GetPrimaryBrush() != null && (!gs.GetPrimaryBrush().HasFme()))
        {
            this.SetFlatness(gs.GetPrimaryBrush().DoubleValue());
        }

        if (gs.GetPrimaryList() != null && (!gs.GetPrimaryList().HasFme()))
        {
            // The flag is reached through GetFwk().GetFlag(), the same path used for the other
            // boolean entries below.
            this.SetStrokeAdjust(gs.GetPrimaryList().GetFwk().GetFlag());
        }

        if (gs.GetActiveStyle() != null && (!gs.GetActiveStyle().HasFme()))
        {
            this.SetRenderMode(gs.GetActiveStyle().IntValue());
        }

        if (gs.GetSecondaryList() != null && (!gs.GetSecondaryList().HasFme()))
        {
            this.SetOverprintFill(gs.GetSecondaryList().GetFwk().GetFlag());
        }

        if (gs.GetTertiaryNode() != null && (!gs.GetTertiaryNode().HasFme()))
        {
            // ToBlendMode accepts either a single name or an array and uses the first name of the
            // array.
            this.SetBlendMode(this.ToBlendMode(gs.GetTertiaryNode()));
        }

        if (gs.GetFillAlpha() != null && (!gs.GetFillAlpha().HasFme()))
        {
            this.SetFillAlpha(gs.GetFillAlpha().DoubleValue());
        }

        if (gs.GetStrokeAlpha() != null && (!gs.GetStrokeAlpha().HasFme()))
        {
            this.SetStrokeAlpha(gs.GetStrokeAlpha().DoubleValue());
        }

        if (gs.GetTextKnockout() != null && (!gs.GetTextKnockout().HasFme()))
        {
            this.SetTextKnockout(gs.GetTextKnockout().GetFwk().GetFlag());
        }

        // Unlike the guarded entries above, these object-valued fields are assigned
        // unconditionally, so whatever each getter returns, including null, replaces the earlier
        // value.
        this.SetTextState(gs.GetTextState());
        this.SetSoftMask(gs.GetNamedValue());
        this.SetFallbackTextState(gs.GetSecondaryFilter());
        this.SetTransferFunction(gs.GetSecondaryValue());
        this.SetHalftone(gs.GetTertiaryValue());
        this.SetOverprintObject(gs.GetInheritedValue());
        this.SetFontObject(gs.GetFontObject());
        this.SetExtraSettings(gs.GetExtraSettings());
        this.SetPatternObject(gs.GetQuaternaryNode());
    }

    /// <summary>
    /// Operators that match no case leave the state unchanged. The color space cases reset the
    /// color to the new space's default, while the color cases keep the current space except the
    /// device ones, which also install their fixed device space.
    /// </summary>
    internal void ApplyColorOperator(DraneZo.Operator op)
    {
        switch (op)
        {
            case DraneZo.Operators.SetColorSpace setColorSpace:
                {
                    // Only the first operand value is converted to a node and passed to
                    // ResolveColorSpace with the operator's name; the document context comes from
                    // the operator.
                    var resource = setColorSpace.GetOperands() as ValueListBase;
                    var colorSpace = this.ResolveColorSpace(setColorSpace.Name, NodeConversion.ToNode(resource.GetValues()[0], op.GetDocumentContext()));
                    // A null result, meaning the name is neither a device space nor in the
                    // colorSpaces map, leaves both the space and the color as they were.
                    if (colorSpace != null)
                    {
                        this.SetStrokeColorSpace(colorSpace);
                        this.SetStrokeColor(this.GetStrokeColorSpace().GetDecodeParms());
                    }
                }
                break;
            case DraneZo.Operators.SetColorSpaceStroke setColorSpaceStroke:
                {
                    var resource = setColorSpaceStroke.GetOperands() as ValueListBase;
                    var colorSpace = this.ResolveColorSpace(setColorSpaceStroke.Name, NodeConversion.ToNode(resource.GetValues()[0], op.GetDocumentContext()));
                    if (colorSpace != null)
                    {
                        this.SetFillColorSpace(colorSpace);
                        this.SetFillColor(this.GetFillColorSpace().GetDecodeParms());
                    }
                }
                break;
            case DraneZo.Operators.SetRGBColor setRGBColor:
                // Clearing first keeps values from an earlier four-component operator from leaking
                // into the unused slots: after a CMYK call with 0.1, 0.2, 0.3, 0.4, a later gray
                // of 0.5 gives the buffer 0.5, 0, 0, 0.
                Array.Clear(this.colorComponents, 0, this.colorComponents.Length);
                this.colorComponents[0] = setRGBColor.R;
                this.colorComponents[1] = setRGBColor.G;
                this.colorComponents[2] = setRGBColor.B;
                this.SetStrokeColorSpace(deviceRgb);
                // The shared buffer is passed with the space that was just installed, so the
                // space's component count decides how many slots are read.
                this.SetStrokeColor(PdfObjectFactory.CreateColorWithCache(this.colorComponents, this.GetStrokeColorSpace(), false));
                break;
            case DraneZo.Operators.SetCMYKColor setCMYKColor:
                Array.Clear(this.colorComponents, 0, this.colorComponents.Length);
                this.colorComponents[0] = setCMYKColor.C;
                this.colorComponents[1] = setCMYKColor.M;
                this.colorComponents[2] = setCMYKColor.Y;
                this.colorComponents[3] = setCMYKColor.K;
                this.SetStrokeColorSpace(deviceCmyk);
                this.SetStrokeColor(PdfObjectFactory.CreateColorWithCache(this.colorComponents, this.GetStrokeColorSpace(), false));
                break;
            case DraneZo.Operators.SetGray setGray:
                Array.Clear(this.colorComponents, 0, this.colorComponents.Length);
                this.colorComponents[0] = setGray.Gray;
                this.SetStrokeColorSpace(deviceGray);
                this.SetStrokeColor(PdfObjectFactory.CreateColorWithCache(this.colorComponents, this.GetStrokeColorSpace(), false));
                break;
            case DraneZo.Operators.SetRGBColorStroke setRGBColorStroke:
                Array.Clear(this.colorComponents, 0, this.colorComponents.Length);
                this.colorComponents[0] = setRGBColorStroke.R;
                this.colorComponents[1] = setRGBColorStroke.G;
                this.colorComponents[2] = setRGBColorStroke.B;
                this.SetFillColorSpace(deviceRgb);
                this.SetFillColor(PdfObjectFactory.CreateColorWithCache(this.colorComponents, this.GetFillColorSpace(), false));
                break;
            case DraneZo.Operators.SetCMYKColorStroke setCMYKColorStroke:
                Array.Clear(this.colorComponents, 0, this.colorComponents.Length);
                this.colorComponents[0] = setCMYKColorStroke.C;
                this.colorComponents[1] = setCMYKColorStroke.M;
                this.colorComponents[2] = setCMYKColorStroke.Y;
                this.colorComponents[3] = setCMYKColorStroke.K;
                this.SetFillColorSpace(deviceCmyk);
                this.SetFillColor(PdfObjectFactory.CreateColorWithCache(this.colorComponents, this.GetFillColorSpace(), false));
                break;
            case DraneZo.Operators.SetGrayStroke setGrayStroke:
                Array.Clear(this.colorComponents, 0, this.colorComponents.Length);
                this.colorComponents[0] = setGrayStroke.Gray;
                this.SetFillColorSpace(deviceGray);
                this.SetFillColor(PdfObjectFactory.CreateColorWithCache(this.colorComponents, this.GetFillColorSpace(), false));
                break;
            case DraneZo.Operators.SetColor setColor:
                // The operator's own component array is used here, not the scratch buffer, and it
                // is interpreted in whatever space is currently installed.
                this.SetStrokeColor(PdfObjectFactory.CreateColorWithCache(setColor.Components, this.GetStrokeColorSpace(), false));
                break;
            case DraneZo.Operators.SetColorStroke setColorStroke:
                this.SetFillColor(PdfObjectFactory.CreateColorWithCache(setColorStroke.Components, this.GetFillColorSpace(), false));
                break;
            case DraneZo.Operators.SetAdvancedColor setAdvancedColor:
                // Takes the pattern path only when the current space is a PatternCombiner and the
                // operator names a pattern, and otherwise the operands are treated as plain
                // components.
                if (this.GetStrokeColorSpace() is PatternCombiner && (setAdvancedColor.PatternName != null))
                {
                    var resource = setAdvancedColor.GetOperands() as ValueListBase;
                    // Builds a fresh array in the context returned by ServiceContainer4, then
                    // converts each operand with the array itself as the owner.
                    var newColor = PdfObjectFactory.CreateArray((DocumentContext)ServiceContainer4.GetInstance());
                    for (int num = 0; num < resource.GetValues().Count; num++)
                    {
                        newColor.Add(NodeConversion.ToNode(resource.GetValues()[num], newColor));
                    }

                    // Looks up the pattern in the resources dictionary passed to the constructor,
                    // using the new array and the current space.
                    this.SetStrokeColor(PdfObjectFactory.CreateColorFromPattern(this.resources.GetDictionary(), newColor, this.GetStrokeColorSpace()));
                    // Records the resulting color's evaluator if it is a ShadingPattern, or its
                    // wrapper if it is a BoundObjectBase; any other type leaves the pattern field
                    // unchanged.
                    if (this.GetStrokeColor() is ShadingPattern gd)
                    {
                        this.SetFillPattern(gd.GetEvaluator());
                    }
                    else if (this.GetStrokeColor() is BoundObjectBase gdd)
                    {
                        this.SetFillPattern(gdd.GetWrapper());
                    }
                }
                else
                {
                    this.SetStrokeColor(PdfObjectFactory.CreateColorWithCache(setAdvancedColor.Components, this.GetStrokeColorSpace(), false));
                }

                break;
            case DraneZo.Operators.SetAdvancedColorStroke setAdvancedColorStroke:
                // Mirrors the branch above with the roles swapped: it tests the fill space and
                // writes the fill color and the stroke pattern.
                if (this.GetFillColorSpace() is PatternCombiner && (setAdvancedColorStroke.PatternName != null))
                {
                    var resource = setAdvancedColorStroke.GetOperands() as ValueListBase;
                    var newColor = PdfObjectFactory.CreateArray((DocumentContext)ServiceContainer4.GetInstance());
                    for (int num = 0; num < resource.GetValues().Count; num++)
                    {
                        newColor.Add(NodeConversion.ToNode(resource.GetValues()[num], newColor));
                    }

                    // Uses the same resources dictionary and the same array-building steps as the
                    // other pattern branch.
                    this.SetFillColor(PdfObjectFactory.CreateColorFromPattern(this.resources.GetDictionary(), newColor, this.GetFillColorSpace()));
                    if (this.GetFillColor() is ShadingPattern gd)
                    {
                        this.SetStrokePattern(gd.GetEvaluator());
                    }
                    else if (this.GetFillColor() is BoundObjectBase gdd)
                    {
                        this.SetStrokePattern(gdd.GetWrapper());
                    }
                }
                else
                {
                    // When the space is not a PatternCombiner or no pattern name is given, the
                    // components are applied directly, just like SetColorStroke.
                    this.SetFillColor(PdfObjectFactory.CreateColorWithCache(setAdvancedColorStroke.Components, this.GetFillColorSpace(), false));
                }

                break;
        }
    }

    /// <summary>
    /// Returns Normal for a null value, for a value that is neither a name nor an array, and for
    /// any unrecognised name. For example, an array whose first entry is Multiply gives Multiply,
    /// and any later entries are ignored.
    /// </summary>
    private DraneZo.BlendMode ToBlendMode(IStreamObject value)
    {
        if (value == null)
        {
            return DraneZo.BlendMode.Normal;
        }
        string modeName = "Normal";
        if (value.HasYuv())
        {
            modeName = value.GetYuv().GetName();
        }
        else if (value.HasSdl())
        {
            // Only element 0 is read, so an array with no items, or one whose first item is not a
            // name, is not guarded here.
            modeName = value.GetSdl()[0].GetYuv().GetName();
        }

        switch (modeName)
        {
            case "Normal": return DraneZo.BlendMode.Normal;
            case "Multiply": return DraneZo.BlendMode.Multiply;
            case "Screen": return DraneZo.BlendMode.Screen;
            case "Overlay": return DraneZo.BlendMode.Overlay;
            case "Darken": return DraneZo.BlendMode.Darken;
            case "Lighten": return DraneZo.BlendMode.Lighten;
            case "ColorDodge": return DraneZo.BlendMode.ColorDodge;
            case "ColorBurn": return DraneZo.BlendMode.ColorBurn;
            case "HardLight": return DraneZo.BlendMode.HardLight;
            case "SoftLight": return DraneZo.BlendMode.SoftLight;
            case "Difference": return DraneZo.BlendMode.Difference;
            case "Exclusion": return DraneZo.BlendMode.Exclusion;
            case "Hue": return DraneZo.BlendMode.Hue;
            case "Saturation": return DraneZo.BlendMode.Saturation;
            case "Color": return DraneZo.BlendMode.Color;
            case "Luminosity": return DraneZo.BlendMode.Luminosity;
        }

        // Is reached when the name matches none of the sixteen cases above.
        return DraneZo.BlendMode.Normal;
    }

    /// <summary>
    /// A null or unknown string matches no case and keeps the RelativeColorimetric starting value,
    /// so Perceptual gives Perceptual and an empty string gives RelativeColorimetric.
    /// </summary>
    private RenderingIntent2 ToRenderingIntent(string value)
    {
        RenderingIntent2 intent = RenderingIntent2.RelativeColorimetric;
        switch (value)
        {
            case "AbsoluteColorimetric":
                intent = RenderingIntent2.AbsoluteColorimetric;
                break;
            case "Perceptual":
                intent = RenderingIntent2.Perceptual;
                break;
            case "RelativeColorimetric":
                intent = RenderingIntent2.RelativeColorimetric;
                break;
            case "Saturation":
                intent = RenderingIntent2.Saturation;
                break;
        }

        return intent;
    }

    /// <summary>
    /// The raw integer becomes the enum value of the same number, and values outside the declared
    /// members are kept as they are.
    /// </summary>
    private DraneZo.Operators.LineCap ToLineCap(int value)
    {
        return (DraneZo.Operators.LineCap)value;
    }

    private DraneZo.Operators.LineJoin ToLineJoin(int value)
    {
        return (DraneZo.Operators.LineJoin)value;
    }

    /// <summary>
    /// The list holds the dash array and, optionally, the phase. For example, items [3 2] and 1
    /// give dashes {3, 2} with phase 1, while a list with only [3 2] gives phase 0.
    /// </summary>
    private GraphicsState2.DashPattern ToDashPattern(List<IStreamObject> dashArray)
    {
        if (dashArray.Count == 0)
        {
            // Returns a new empty pattern rather than the shared static one, so the result is
            // equal in content but a separate instance.
            return new GraphicsState2.DashPattern(new int[0], 0);
        }

        int phase = 0;
        // The first item is cast with as, and each of its entries is read as an integer through
        // GetSm().IntValue().
        IMutableNodeList dashArrayObj = dashArray[0] as IMutableNodeList;

        int[] pattern = new int[dashArrayObj.GetCount()];
        for (int i = 0; i < dashArrayObj.GetCount(); i++)
        {
            pattern[i] = dashArrayObj[i].GetSm().IntValue();
        }

        // A second item, when present, supplies the phase, and any items after it are ignored.
        if (dashArray.Count > 1)
        {
            phase = dashArray[1].GetSm().IntValue();
        }

        return new GraphicsState2.DashPattern(pattern, phase);
    }

    /// <summary>
    /// For the three device names the operand value itself is resolved, and for any other name the
    /// entry in the colorSpaces map is resolved; both go through CachedLookup with the option
    /// holder.
    /// </summary>
    private IImageProcessor ResolveColorSpace(string name, IStreamObject value)
    {
        switch (name)
        {
            case "DeviceRGB":
            case "DeviceGray":
            case "DeviceCMYK":
                return CachedLookup.Resolve(this.optionHolder, value);
        }

        if (this.colorSpaces != null && this.colorSpaces.ContainsKey(name))
            return CachedLookup.Resolve(this.optionHolder, this.colorSpaces[name]);

        // Is returned for a name that is not a device space and is not in the map, or when the map
        // is null; ApplyColorOperator then leaves the color state unchanged.
        return null;
    }

    /// <summary>
    /// MemberwiseClone copies every field by reference, so the three steps after it replace the
    /// references whose contents the copy must not share.
    /// </summary>
    public object Clone()
    {
        GraphicsState2 copy = (GraphicsState2)MemberwiseClone();
        // Builds a new Matrix from the six components, so later changes to this state's matrix
        // instance do not affect the copy.
        copy.SetCtm(new DraneZo.Matrix(this.GetCtm().A, this.GetCtm().B, this.GetCtm().C, this.GetCtm().D, this.GetCtm().E, this.GetCtm().F));
        copy.SetDashPattern((GraphicsState2.DashPattern)this.GetDashPattern().Clone());
        // Cloning the recorder keeps the copy's clip state separate, so operators recorded on one
        // state do not appear on the other.
        copy.SetOperatorRecorder((ClipPathState)this.GetOperatorRecorder().Clone());
        return copy;
    }

    /// <summary>
    /// Holds a dash array of integer lengths and a phase, and neither field can be reassigned after
    /// construction.
    /// </summary>
    internal sealed class DashPattern : ICloneable
    {
        public DashPattern(int[] pattern, int phase)
        {
            this.dashes = pattern;
            this.phase = phase;
        }

        private readonly int[] dashes;
        private readonly int phase;

        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller that writes into it changes
        /// this pattern.
        /// </summary>
        public int[] Dashes() => this.dashes;
        public int Phase() => this.phase;

        /// <summary>
        /// Copies the dash array and keeps the phase, so the copy and the original never share an
        /// array.
        /// </summary>
        public object Clone()
        {
            int[] newPattern = (int[])this.Dashes().Clone();
            GraphicsState2.DashPattern copy = new GraphicsState2.DashPattern(newPattern, this.Phase());
            return copy;
        }
    }
}
