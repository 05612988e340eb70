/*
 * Shape property contract made mostly of getter and setter pairs for fill and line brushes,
 * effects, geometry, layout and flags, plus reset and copy helpers.
 */
using System.Drawing;
using System.Collections.Generic;

internal interface IShapeProperties
{
    void ResetFill();
    void ResetLine();
    bool IsFilled();
    /// <summary>
    /// Shadow, glow and reflection each have a Clear method here and a getter and setter pair
    /// below.
    /// </summary>
    void ClearShadow();
    void ClearGlow();
    void ClearReflection();
    /// <summary>
    /// Returns object, so callers must cast to the owner's actual type.
    /// </summary>
    object GetOwner();
    /// <summary>
    /// Takes another IShapeProperties, so any implementation can serve as the copy source.
    /// </summary>
    void CopyFrom(IShapeProperties other);
    lyb GetFillBrush();
    void SetFillBrush(lyb value);
    lyb GetLineBrush();
    void SetLineBrush(lyb value);
    xlz GetShadow();
    void SetShadow(xlz value);
    /// <summary>
    /// Glow and blur, further down, share the gvx type.
    /// </summary>
    gvx GetGlow();
    void SetGlow(gvx value);
    ljo GetReflection();
    void SetReflection(ljo value);
    yhq GetSoftEdge();
    void SetSoftEdge(yhq value);
    float GetRotation();
    void SetRotation(float value);
    kji GetPath();
    void SetPath(kji value);
    float GetOpacity();
    void SetOpacity(float value);
    bvu GetTextBox();
    void SetTextBox(bvu value);
    int GetZOrder();
    void SetZOrder(int value);
    PointF GetOffset();
    void SetOffset(PointF value);
    hca GetAnchor();
    void SetAnchor(hca value);
    bkg GetWrap();
    void SetWrap(bkg value);
    int GetIndex();
    void SetIndex(int value);
    bool IsHidden();
    void SetHidden(bool value);
    PointF GetScale();
    void SetScale(PointF value);
    /// <summary>
    /// Custom values are keyed by int and can be set as a whole dictionary.
    /// </summary>
    System.Collections.Generic.IDictionary<int, hyc> GetCustomValues();
    void SetCustomValues(System.Collections.Generic.IDictionary<int, hyc> value);
    yjl GetItem(int index);
    bool IsLocked();
    void SetLocked(bool value);
    int GetLevel();
    void SetLevel(int value);
    jce GetEffects();
    void SetEffects(jce value);
    void Reset();
    gvx GetBlur();
    void SetBlur(gvx value);
    btf GetBorder();
    void SetBorder(btf value);
    float GetWidth();
    void SetWidth(float value);
    PointF GetTranslation();
    void SetTranslation(PointF value);
    PointF GetSkew();
    void SetSkew(PointF value);
    drc GetCrop();
    void SetCrop(drc value);
    float GetSpacing();
    void SetSpacing(float value);
    wzq GetMargin();
    void SetMargin(wzq value);
    dqx GetPadding();
    void SetPadding(dqx value);
    /// <summary>
    /// Center has a getter here and its setter after SetFlags.
    /// </summary>
    PointF GetCenter();
    /// <summary>
    /// No matching boolean setter; SetFlags takes a BitVector32 instead.
    /// </summary>
    bool IsVisibleFlag();
    void SetFlags(System.Collections.Specialized.BitVector32 value);
    void SetCenter(PointF value);
    szb GetStyle();
    void SetStyle(szb value);
    dls GetTheme();
    void SetTheme(dls value);
    /// <summary>
    /// Three effect slots of the same ude type, each with its own getter and setter.
    /// </summary>
    ude GetPrimaryEffect();
    void SetPrimaryEffect(ude value);
    ude GetSecondaryEffect();
    void SetSecondaryEffect(ude value);
    ude GetTertiaryEffect();
    void SetTertiaryEffect(ude value);
}
