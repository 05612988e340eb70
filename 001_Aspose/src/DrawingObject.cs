/*
 * Base state for a drawing object: mostly plain getter and setter pairs over protected fields,
 * plus a few derived reads. GetValue falls back to Angle until a value is set, GetCustomHeight
 * falls back to the sheet owner's height until SetCustomHeight is called, and GetIndex finds the
 * object's place in its sheet's list. Disposal releases Formatter, Painter and Surface once, while
 * ReleaseAll goes through the virtual getters instead.
 */
using System;
using System.Drawing;

internal abstract class DrawingObject {
    #region Fields

    /// <summary>
    /// Sheet is never assigned in this class, yet AttachSurface, GetCustomHeight and GetIndex
    /// dereference it, so a subclass must set it before those run.
    /// </summary>
    [FieldFlag]
    protected ItemCollectionBase Sheet;
    [FieldFlag]
    protected ChartElement Drawing;
    protected LineFormatBase Painter;
    protected LineStyle Effects;
    protected EffectStyle Surface;
    protected ChartLabelBase Formatter;
    internal float Scale;
    protected bool Locked;
    protected bool Visible;
    protected bool Selected;
    protected bool Printable;
    protected bool Enabled;
    protected double Angle;
    protected object Value;
    /// <summary>
    /// SetValue sets this even when given null, so HasValue can be true while GetValue still
    /// returns the Angle fallback.
    /// </summary>
    protected bool HasExplicitValue;
    protected string Label;
    protected bool LinkedToSource;
    protected double Margin;
    protected object Tag;
    protected string Caption;
    protected bool ShowCaption;
    protected double Skew;
    protected string Description;
    private bool grouped;
    protected float CustomHeight;
    protected bool Flipped;
    protected bool Mirrored;
    private float offsetX;
    private float offsetY;
    private float offsetZ;
    internal bool AutoSize;
    private bool disposed;
    protected CellValueCode BorderStyle = CellValueCode.Default;
    protected CellValueCode FillMode = CellValueCode.Default;
    /// <summary>
    /// Stays true until SetCustomHeight, which switches GetCustomHeight from the owner's aqhn value
    /// to CustomHeight.
    /// </summary>
    protected bool UsesDefaultHeight = true;
    private RectangleF bounds = RectangleF.Empty;

    #endregion

    #region Constructors

    internal DrawingObject(ChartElement c) {
        Drawing = c;
    }

    #endregion

    #region Methods

    public bool GetLocked() {
        return Locked;
    }

    public void SetLocked(bool c) {
        Locked = c;
    }

    public bool GetVisible() {
        return Visible;
    }

    public void SetVisible(bool c) {
        Visible = c;
    }

    public bool GetSelected() {
        return Selected;
    }

    public void SetSelected(bool c) {
        Selected = c;
    }

    public bool GetPrintable() {
        return Printable;
    }

    public void SetPrintable(bool c) {
        Printable = c;
    }

    public bool GetEnabled() {
        return Enabled;
    }

    public void SetEnabled(bool c) {
        Enabled = c;
    }

    public virtual LineFormatBase GetRenderer() {
        return null;
    }

    public virtual LineStyle GetEffects() {
        return null;
    }

    public virtual EffectStyle GetSurface() {
        return null;
    }

    public ItemCollectionBase GetParentSheet() {
        return Sheet;
    }

    /// <summary>
    /// Surface changes only when aqfc returns non-null, otherwise the old one stays; whatever ends
    /// up here is disposed by DisposeCore.
    /// </summary>
    internal void AttachSurface() {
        if (Sheet.GetOwner().aqfc() != null && Sheet.GetOwner().aqfc() != null) {
            Surface = Sheet.GetOwner().aqfc();
        }
    }

    public virtual ChartLabelBase GetFormatter() {
        return null;
    }

    public double GetAngle() {
        return Angle;
    }

    public void SetAngle(double c) {
        Angle = c;
    }

    public CellValueCode GetBorderStyle() {
        return BorderStyle;
    }

    public void SetBorderStyle(CellValueCode c) {
        BorderStyle = c;
    }

    /// <summary>
    /// A null Value means unset: with Angle 45 and no value, GetValue returns the boxed double
    /// 45.0.
    /// </summary>
    public object GetValue() {
        if (Value == null)
            return GetAngle();

        return Value;
    }

    public void SetValue(object c) {
        Value = c;
        HasExplicitValue = true;
    }

    public bool HasValue() {
        return HasExplicitValue;
    }

    public string GetLabel() {
        return Label;
    }

    public void SetLabel(string c) {
        Label = c;
    }

    public bool GetLinkedToSource() {
        return LinkedToSource;
    }

    public void SetLinkedToSource(bool c) {
        LinkedToSource = c;
    }

    public double GetMargin() {
        return Margin;
    }

    public void SetMargin(double c) {
        Margin = c;
    }

    public CellValueCode GetFillMode() {
        return FillMode;
    }

    public void SetFillMode(CellValueCode c) {
        FillMode = c;
    }

    public object GetTag() {
        return Tag;
    }

    public void SetTag(object c) {
        Tag = c;
    }

    public string GetCaption() {
        return Caption;
    }

    public void SetCaption(string c) {
        Caption = c;
    }

    public bool GetShowCaption() {
        return ShowCaption;
    }

    public void SetShowCaption(bool c) {
        ShowCaption = c;
    }

    public double GetSkew() {
        return Skew;
    }

    public void SetSkew(double c) {
        Skew = c;
    }

    public string GetDescription() {
        return Description;
    }

    public void SetDescription(string c) {
        Description = c;
    }

    public bool IsGrouped2() {
        return grouped;
    }

    public void SetGrouped(bool c) {
        grouped = c;
    }

    /// <summary>
    /// Before any SetCustomHeight the sheet owner's aqhn supplies the height; after
    /// SetCustomHeight(12f) the result is 12 whatever the owner says, and the same holds for 0.
    /// </summary>
    public float GetCustomHeight() {
        if (UsesDefaultHeight)
            return GetParentSheet().GetOwner().aqhn();
        else
            return CustomHeight;
    }

    public void SetCustomHeight(float c) {
        CustomHeight = c;
        UsesDefaultHeight = false;
    }

    public bool GetFlipped() {
        return Flipped;
    }

    public void SetFlipped(bool c) {
        Flipped = c;
    }

    public bool GetMirrored() {
        return Mirrored;
    }

    public void SetMirrored(bool c) {
        Mirrored = c;
    }

    internal virtual void OnInitialize() {
    }

    /// <summary>
    /// All three conditions must hold: enabled, a non-null Tag, and the Tag's string form equal to
    /// the fixed string.
    /// </summary>
    internal bool IsTagMatch() {
        if (GetEnabled() && GetTag() != null && GetTag().ToString() == StringTable.xjd(-301372023)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A linear IndexOf search over the sheet's inner list, so its cost grows with the list.
    /// </summary>
    internal int GetIndex() {
        return Sheet.GetInnerList().IndexOf(this);
    }

    internal RectangleF GetBounds() {
        return bounds;
    }

    internal void SetBounds(RectangleF c) {
        bounds = c;
    }

    internal float GetOffsetX() {
        return offsetX;
    }

    internal void SetOffsetX(float c) {
        offsetX = c;
    }

    internal float GetOffsetY() {
        return offsetY;
    }

    internal void SetOffsetY(float c) {
        offsetY = c;
    }

    internal float GetOffsetZ() {
        return offsetZ;
    }

    internal void SetOffsetZ(float c) {
        offsetZ = c;
    }

    /// <summary>
    /// Works through the virtual getters, which return null in this class, so it needs a subclass
    /// that overrides all three; the Painter, Effects and Formatter fields are not used here.
    /// </summary>
    internal void ReleaseAll() {
        GetRenderer().acpr();
        GetEffects().bgxs();
        GetFormatter().ResetLayout();
    }

    #endregion

    /// <summary>
    /// The finalizer passes false, so it only marks the object disposed and never touches the
    /// members.
    /// </summary>
    ~DrawingObject() {
        DisposeCore(false);
    }

    /// <summary>
    /// Passing true releases the members here, and suppressing finalization keeps the finalizer
    /// from running later.
    /// </summary>
    public void Dispose() {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The disposed flag turns repeat calls into no-ops. Only Formatter, Painter and Surface are
    /// disposed; Drawing, Effects and Sheet are not.
    /// </summary>
    protected virtual void DisposeCore(bool c) {
        if (!disposed) {
            if (c) {
                if (Formatter != null)
                    Formatter.Dispose();
                if (Painter != null)
                    Painter.Dispose();
                if (Surface != null)
                    Surface.Dispose();
            }
            disposed = true;
        }
    }
}
