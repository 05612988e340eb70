/*
 * Contract for a styled, positioned document element. Begin, End, IsDirty, Commit, Rollback,
 * Validate and Reset act on the model as a whole. Everything else is a getter and setter pair for
 * appearance and placement: header and footer styles, border, fill, stroke, shadow, effects, font,
 * opacity, spacing, alignment, margin, padding, clip, crop, transform, rotation, skew, scale mode,
 * depth, z-order and several points.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

internal interface IDocumentModel2
{
    void Begin();
    void End();
    bool IsDirty();
    void Commit();
    void Rollback();
    void Validate();
    object GetOwner();
    /// <summary>
    /// SetParent links this model to another IDocumentModel2, while GetOwner returns only an
    /// untyped object.
    /// </summary>
    void SetParent(IDocumentModel2 p0);
    Color2 GetHeaderStyle();
    void SetHeaderStyle(Color2 p0);
    Color2 GetFooterStyle();
    void SetFooterStyle(Color2 p0);
    ColorSpaceType GetBorder();
    void SetBorder(ColorSpaceType p0);
    saq GetShadow();
    void SetShadow(saq p0);
    ljx GetFill();
    void SetFill(ljx p0);
    urm GetStroke();
    void SetStroke(urm p0);
    float GetOpacity();
    void SetOpacity(float p0);
    wq GetFont();
    void SetFont(wq p0);
    float GetSpacing();
    void SetSpacing(float p0);
    apz GetAlignment();
    void SetAlignment(apz p0);
    int GetIndex();
    void SetIndex(int p0);
    PointF GetOrigin();
    void SetOrigin(PointF p0);
    gro GetLayout();
    void SetLayout(gro p0);
    kxs GetMargin();
    void SetMargin(kxs p0);
    int GetZOrder();
    void SetZOrder(int p0);
    bool IsVisible();
    void SetVisible(bool p0);
    PointF GetPosition();
    void SetPosition(PointF p0);
    /// <summary>
    /// GetItemsById returns a map from int ids to qtc values, but GetItemById returns a wnm for one
    /// id, so the two types differ.
    /// </summary>
    IDictionary<int, qtc> GetItemsById();
    void SetItemsById(IDictionary<int, qtc> p0);
    wnm GetItemById(int p0);
    bool IsLocked();
    void SetLocked(bool p0);
    int GetDepth();
    void SetDepth(int p0);
    swf GetTransform();
    void SetTransform(swf p0);
    void Reset();
    saq GetEffects();
    void SetEffects(saq p0);
    fxz GetClip();
    void SetClip(fxz p0);
    float GetRotation();
    void SetRotation(float p0);
    PointF GetAnchor();
    void SetAnchor(PointF p0);
    PointF GetCenter();
    void SetCenter(PointF p0);
    vcq GetScaleMode();
    void SetScaleMode(vcq p0);
    float GetSkew();
    void SetSkew(float p0);
    vll GetPadding();
    void SetPadding(vll p0);
    rbb GetCrop();
    void SetCrop(rbb p0);
    /// <summary>
    /// The setter for the hot spot is SetHotSpot, which follows IsPinned and SetFlagsVector;
    /// SetFlagsVector takes packed flags as a BitVector32.
    /// </summary>
    PointF GetHotSpot();
    bool IsPinned();
    void SetFlagsVector(BitVector32 p0);
    void SetHotSpot(PointF p0);
    nrj GetGuides();
    void SetGuides(nrj p0);
    jup GetRulers();
    void SetRulers(jup p0);
    /// <summary>
    /// Markers A, B and C share type duh and each has its own getter and setter.
    /// </summary>
    duh GetMarkerA();
    void SetMarkerA(duh p0);
    duh GetMarkerB();
    void SetMarkerB(duh p0);
    duh GetMarkerC();
    void SetMarkerC(duh p0);
}
