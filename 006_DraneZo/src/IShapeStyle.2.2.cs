/*
 * A cloneable, resettable, disposable shape style with get and set pairs for fill, stroke,
 * opacity, transform, shadow, dashes, sizes, effects, colors and visibility.
 */
using System;

internal interface IShapeStyle
    : ICloneableResource, IResettable, ICloneable, IDisposable
{
    /// <summary>
    /// GetOutline is the only getter here without a matching setter.
    /// </summary>
    IMatrix GetOutline();

    /// <summary>
    /// Fill is typed as RenderingIntent and stroke as BlendMode, so go by these types rather than
    /// the names when changing them.
    /// </summary>
    RenderingIntent GetFill();

    void SetFill(RenderingIntent fill);

    BlendMode GetStroke();

    void SetStroke(BlendMode stroke);

    double GetOpacity();

    void SetOpacity(double opacity);

    TransformMatrix2 GetTransform();

    void SetTransform(TransformMatrix2 transform);

    ShadowEffect GetShadow();

    void SetShadow(ShadowEffect shadow);

    float[] GetDashes();

    void SetDashes(float[] dashes);

    /// <summary>
    /// Thickness, blur, spread and radius are floats, while opacity is a double.
    /// </summary>
    float GetThickness();

    void SetThickness(float thickness);

    float GetBlur();

    void SetBlur(float blur);

    float GetSpread();

    void SetSpread(float spread);

    float GetRadius();

    void SetRadius(float radius);
    IOverlapNode GetAnchor();
    void SetAnchor(IOverlapNode anchor);

    IPathBuilder4 GetPattern();

    void SetPattern(IPathBuilder4 pattern);

    ColorRef GetTint();

    void SetTint(ColorRef tint);

    ColorRef GetBorder();

    void SetBorder(ColorRef border);

    /// <summary>
    /// Glow and bevel share the LayerRef type, just as tint and border share ColorRef.
    /// </summary>
    LayerRef GetGlow();

    void SetGlow(LayerRef glow);

    LayerRef GetBevel();

    void SetBevel(LayerRef bevel);
    ReflectionEffect GetReflection();
    void SetReflection(ReflectionEffect reflection);

    bool IsVisible();
    void SetVisible(bool visible);
    void ResetState();
}
