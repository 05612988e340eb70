/*
 * Holds a rendering style as a set of protected fields, with get/set pairs that implement
 * IStyleSheet, plus abstract lifecycle hooks for subclasses to fill in. Merge pushes every style
 * field onto another IStyleSheet through that sheet's setters, cloning the brushes, size, text run
 * and view state it copies. Some setters also raise or clear masks in the Dirty bit vector, and
 * IsSelected reads that vector. Several setters read other fields, so the order of calls changes
 * the result; Merge relies on that order and then overwrites the target's bits with this
 * instance's Dirty at the end.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

internal abstract class RenderableBase<TPayload, TOwner, TItem>
    : IStyleSheet where TOwner : IToggle
{
    #region Fields

    protected ColorValue8 Anchor = new ColorValue8(0, 0, 0);

    protected ColorValue8 Offset;

    protected PixelFormat3 Material;

    protected ClipMode Mode = ClipMode.Standard;

    protected BrushRef Brush;

    protected CodeIndex Palette;

    protected float Opacity;

    protected KernelSettings Shader;

    protected float Zoom = 1f;

    protected ModeFlags Layout;

    protected int Rank;

    protected PointF Translation = new PointF(0f, 0f);

    protected Chunk Frame;

    protected ItemSequence4 Effects;

    protected int Depth;

    protected bool Visible = true;

    protected PointF Center;

    protected IDictionary<int, ImageTile> Slots
        = new Dictionary<int, ImageTile>();

    protected bool Locked;

    protected int Priority;

    protected ViewState Trail = new ViewState();

    protected TPayload Payload;

    protected IList<TItem> Items = new List<TItem>();

    protected TOwner Owner;

    protected ClipMode Blend;

    protected TextRun2 Source;

    protected float Rotation;

    protected PointF Scale = new PointF(1f, 1f);

    protected PointF Skew = new PointF(0f, 0f);

    protected RenderMode Clip;

    protected float Weight;

    protected ColorType2 Anchoring;

    protected PointF Margin;

    protected ColorMode3 Flags = ColorMode3.Rgb;

    /// <summary>
    /// BitVector32 indexed with an int treats the argument as a mask. The masks used here are 1, 2,
    /// 4, 16, 32, 64, 128 and 256, each a single bit.
    /// </summary>
    protected BitVector32 Dirty = new BitVector32(0);

    protected RecordKind Filter = RecordKind.Default;

    protected ObjectTypes Wrap = ObjectTypes.Text;

    protected FrameState Corner = new FrameState(FramePosition.Header, FrameAlignment.Near);

    protected FrameState Cell = new FrameState(FramePosition.Caption, FrameAlignment.Near);

    protected FrameState Edge = new FrameState(FramePosition.Footer, FrameAlignment.Far);

    #endregion Fields
    #region Constructors

    protected RenderableBase()
    {
    }

    #endregion Constructors

    #region Methods

    public abstract void Reset();

    public abstract void Apply();

    public abstract bool IsApplied();

    public abstract void Rebuild();

    public abstract void Unlock();

    public abstract void Refresh();

    public abstract object GetTag();

    public virtual void Merge(IStyleSheet target)
    {
        // Anchor starts non-null but SetFillBrush can set it to null, so it is checked before
        // Clone.
        if (Anchor != null)
        {
            target.SetFillBrush((ColorValue8)Anchor.Clone());
        }

        if (Offset != null)
        {
            target.SetStrokeBrush((ColorValue8)Offset.Clone());
        }

        target.SetFont(Material);
        target.SetPen(Mode);
        target.SetShadow(Brush);
        target.SetBorder(Palette);
        target.SetOpacity(Opacity);
        target.SetMargin(Shader);
        target.SetSpacing(Zoom);
        target.SetAlignment(Layout);
        target.SetZIndex(Rank);
        // PointF.IsEmpty is true only when X and Y are both 0, so a zero location is not copied
        // and the target keeps its own.
        if (!Translation.IsEmpty)
        {
            target.SetLocation(new PointF(Translation.X, Translation.Y));
        }

        if (Frame != null)
        {
            target.SetSize((Chunk)Frame.Clone());
        }

        if (Effects != null)
        {
            // Effects is copied through GetTag and a cast rather than Clone. Because this runs
            // before SetClip and SetEffect, a non-null Effects stops the target's SetEffect from
            // building a new codec.
            target.SetRotation((ItemSequence4)Effects.GetTag());
        }

        target.SetLevel(Depth);
        target.SetVisibleFlag(Visible);
        if (!Center.IsEmpty)
        {
            target.SetOffset(new PointF(Center.X, Center.Y));
        }

        // The target gets a fresh dictionary, so later changes to either key set stay separate.
        // The ImageTile values are added as they are, not cloned.
        target.SetItemsById(new Dictionary<int, ImageTile>());
        foreach (int key in Slots.Keys)
        {
            target.GetItemsById().Add(key, Slots[key]);
        }

        target.SetEnabledFlag(Locked);
        target.SetWidthValue(Priority);
        if (Trail != null)
        {
            target.SetLayout((ViewState)Trail.Duplicate());
        }

        // SetSpacing has already given the target this Zoom, so the font-size ratio test inside
        // the target's SetFill below uses the copied value.
        target.SetOutline(Blend);
        if (Source != null)
        {
            target.SetFill(Source.Clone());
        }

        target.SetScale(Rotation);
        target.SetAnchor(Scale);
        target.SetPivot(Skew);
        target.SetTransform(Clip);
        target.SetTilt(Weight);
        target.SetClip(Anchoring);
        // SetFont, SetRotation and SetClip run first because the target's SetEffect reads
        // Material, Effects and Anchoring.
        target.SetEffect(Flags);
        if (!Margin.IsEmpty)
        {
            target.SetCenter(Margin);
        }

        // This replaces every bit the target's setters above computed with this instance's vector.
        // Payload, Items and Owner are not copied by Merge.
        target.SetFlagBits(Dirty);
        target.SetBackground(Filter);
        target.SetForeground(Wrap);
        target.SetHeader(Corner);
        target.SetFooter(Edge);
        target.SetCaption(Cell);
    }

    public ColorValue8 GetFillBrush()
    {
        return Anchor;
    }

    public void SetFillBrush(ColorValue8 value)
    {
        Anchor = value;
    }

    public ColorValue8 GetStrokeBrush()
    {
        return Offset;
    }

    public void SetStrokeBrush(ColorValue8 value)
    {
        Offset = value;
        // A null stroke clears mask 2. Otherwise the mask is only ever raised here, never cleared.
        if (value == null)
        {
            Dirty[2] = false;
            return;
        }

        // Sets mask 2 when Zoom is not 1 and the font size divided by Zoom is at least 10. For
        // example, size 24 at Zoom 2 gives 12 and sets it, while size 15 at Zoom 2 gives 7.5 and
        // leaves the bit as it was.
        if (Zoom != 1f && Source != null && Source.GetFontSize() / Zoom >= 10f)
        {
            Dirty[2] = true;
        }
    }

    public PixelFormat3 GetFont()
    {
        return Material;
    }

    public void SetFont(PixelFormat3 value)
    {
        Material = value;
    }

    public ClipMode GetPen()
    {
        return Mode;
    }

    public void SetPen(ClipMode value)
    {
        Mode = value;
    }

    public BrushRef GetShadow()
    {
        return Brush;
    }

    public void SetShadow(BrushRef value)
    {
        Brush = value;
    }

    public CodeIndex GetBorder()
    {
        return Palette;
    }

    public void SetBorder(CodeIndex value)
    {
        Palette = value;
    }

    public float GetOpacity()
    {
        return Opacity;
    }

    public void SetOpacity(float value)
    {
        Opacity = value;
    }

    public KernelSettings GetMargin()
    {
        return Shader;
    }

    public void SetMargin(KernelSettings value)
    {
        Shader = value;
    }

    public float GetSpacing()
    {
        return Zoom;
    }

    public void SetSpacing(float value)
    {
        Zoom = value;
        // A zero Zoom clears mask 2 and returns before the font size is divided by it.
        if (Zoom == 0f)
        {
            Dirty[2] = false;
            return;
        }

        // Same ratio test as SetStrokeBrush. With Source null, or Zoom exactly 1, the bit is left
        // unchanged.
        if (Zoom != 1f && Source != null && Source.GetFontSize() / Zoom >= 10f)
        {
            Dirty[2] = true;
        }
    }

    public ModeFlags GetAlignment()
    {
        return Layout;
    }

    public void SetAlignment(ModeFlags value)
    {
        Layout = value;
    }

    public int GetZIndex()
    {
        return Rank;
    }

    public void SetZIndex(int value)
    {
        Rank = value;
    }

    public PointF GetLocation()
    {
        return Translation;
    }

    public void SetLocation(PointF value)
    {
        Translation = value;
    }

    public Chunk GetSize()
    {
        return Frame;
    }

    public void SetSize(Chunk value)
    {
        Frame = value;
    }

    public ItemSequence4 GetRotation()
    {
        return Effects;
    }

    public void SetRotation(ItemSequence4 value)
    {
        Effects = value;
    }

    public int GetLevel()
    {
        return Depth;
    }

    public void SetLevel(int value)
    {
        Depth = value;
    }

    public bool GetVisibleFlag()
    {
        return Visible;
    }

    public void SetVisibleFlag(bool value)
    {
        Visible = value;
    }

    public PointF GetOffset()
    {
        return Center;
    }

    public void SetOffset(PointF value)
    {
        Center = value;
    }

    public IDictionary<int, ImageTile> GetItemsById()
    {
        return Slots;
    }

    public void SetItemsById(IDictionary<int, ImageTile> value)
    {
        Slots = value;
    }

    /// <summary>
    /// Returns null when the key is absent. The double cast through object compiles for any
    /// ImageTile, but it throws InvalidCastException at run time if the stored value is not a
    /// DataEntry.
    /// </summary>
    public DataEntry GetItemAt(int index)
    {
        if (!Slots.ContainsKey(index))
        {
            return null;
        }

        return (DataEntry)(object)Slots[index];
    }

    public bool GetEnabledFlag()
    {
        return Locked;
    }

    public void SetEnabledFlag(bool value)
    {
        Locked = value;
    }

    public int GetWidthValue()
    {
        return Priority;
    }

    public void SetWidthValue(int value)
    {
        Priority = value;
    }

    public ViewState GetLayout()
    {
        return Trail;
    }

    public void SetLayout(ViewState value)
    {
        Trail = value;
    }

    public void Invalidate()
    {
        // Drops the current view state for a new default instance. Anything holding the old
        // ViewState keeps it.
        Trail = new ViewState();
    }

    public TPayload ReadPayload()
    {
        return Payload;
    }

    public void WritePayload(TPayload value)
    {
        Payload = value;
    }

    public IList<TItem> ReadItems()
    {
        return Items;
    }

    public void WriteItems(IList<TItem> value)
    {
        Items = value;
    }

    public TOwner ReadOwner()
    {
        return Owner;
    }

    public virtual void SetOwner(TOwner value)
    {
        Owner = value;
    }

    public ClipMode GetOutline()
    {
        return Blend;
    }

    public void SetOutline(ClipMode value)
    {
        Blend = value;
    }

    public TextRun2 GetFill()
    {
        return Source;
    }

    public void SetFill(TextRun2 value)
    {
        Source = value;
        // Source is dereferenced without a null check, so value must not be null. A run drawn from
        // an IndexedBuffer source raises mask 1 and leaves mask 2 as it was.
        if (Source.IsFromSource() && Source.GetTextSource() is IndexedBuffer)
        {
            Dirty[1] = true;
            return;
        }

        // Unlike the other two setters that use this test, SetFill also clears mask 2 when the
        // ratio is below 10 or Zoom is 1. For example, size 9 at Zoom 0.5 gives 18 and sets the
        // bit.
        if (Zoom != 1f && Source.GetFontSize() / Zoom >= 10f)
        {
            Dirty[2] = true;
            return;
        }

        Dirty[2] = false;
    }

    public float GetScale()
    {
        return Rotation;
    }

    public void SetScale(float value)
    {
        Rotation = value;
        // Mask 4 follows whether the stored float is non-zero, so setting it back to 0 clears the
        // bit.
        Dirty[4] = Rotation != 0f;
    }

    public PointF GetAnchor()
    {
        return Scale;
    }

    public void SetAnchor(PointF value)
    {
        Scale = value;
        // Mask 64 tracks X differing from 1 and mask 128 tracks Y differing from 1. For example,
        // (1, 2) clears 64 and sets 128.
        Dirty[64] = Scale.X != 1f;
        Dirty[128] = Scale.Y != 1f;
    }

    public PointF GetPivot()
    {
        return Skew;
    }

    public void SetPivot(PointF value)
    {
        Skew = value;
        // Mask 16 is set for a non-zero X and mask 32 for a non-zero Y.
        Dirty[16] = Skew.X != 0f;
        Dirty[32] = Skew.Y != 0f;
    }

    public RenderMode GetTransform()
    {
        return Clip;
    }

    public void SetTransform(RenderMode value)
    {
        Clip = value;
    }

    public float GetTilt()
    {
        return Weight;
    }

    public void SetTilt(float value)
    {
        Weight = value;
        // Mask 256 follows whether Weight is non-zero.
        Dirty[256] = Weight != 0f;
    }

    public ColorType2 GetClip()
    {
        return Anchoring;
    }

    public void SetClip(ColorType2 value)
    {
        Anchoring = value;
    }

    public ColorMode3 GetEffect()
    {
        return Flags;
    }

    public void SetEffect(ColorMode3 value)
    {
        Flags = value;
        // A codec is built only for the Custom clip type and only while Effects is null, so a
        // later call never replaces an existing one. It uses the current Material, so SetFont
        // should come first.
        if (Anchoring == ColorType2.Custom && Effects == null)
        {
            Effects = ProfileParser.CreateCodec(ArrayLookup.Lookup(value), Material);
        }
    }

    public PointF GetCenter()
    {
        return Margin;
    }

    public void SetCenter(PointF value)
    {
        Margin = value;
    }

    public RecordKind GetBackground()
    {
        return Filter;
    }

    public void SetBackground(RecordKind value)
    {
        Filter = value;
    }

    public ObjectTypes GetForeground()
    {
        return Wrap;
    }

    public void SetForeground(ObjectTypes value)
    {
        Wrap = value;
    }

    public FrameState GetHeader()
    {
        return Corner;
    }

    public void SetHeader(FrameState value)
    {
        Corner = value;
    }

    public FrameState GetFooter()
    {
        return Edge;
    }

    public void SetFooter(FrameState value)
    {
        Edge = value;
    }

    public FrameState GetCaption()
    {
        return Cell;
    }

    public void SetCaption(FrameState value)
    {
        Cell = value;
    }

    public bool IsSelected()
    {
        // With the masks these setters use, this is true once any of them is set. SetFlagBits can
        // store any 32-bit value, though, and a value with the top bit set makes Data negative and
        // this returns false.
        return Dirty.Data > 0;
    }

    public void SetFlagBits(BitVector32 value)
    {
        Dirty = value;
    }

    #endregion Methods
}
