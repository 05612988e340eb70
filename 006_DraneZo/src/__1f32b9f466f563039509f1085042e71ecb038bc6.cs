/*
 * Holds node types for a document object model, the property and function registries that expose
 * those nodes to a script layer, a bitmap-backed image source and a curve generator that sizes a
 * radius from a bounding box. Nodes follow a common life cycle: copies are built by CreateCopy,
 * which runs DeepCopyFrom or ShallowCopyFrom first and CopyFields after it. Visitors walk a node
 * with a Begin call, then its children, then an End call. Each registry registers its own names
 * and ends with the same two shared names, and some override EvaluateFunction to map getter and
 * setter names onto the target object. Every name comes from StringTable, so a registered name and
 * the name tested in EvaluateFunction match only when their StringTable keys match.
 */
using System;
using System.Drawing;
internal sealed partial class ClipTrack : ContentNode {
    /// <summary>
    /// Validates the settings with EnsureValid before storing them, so an invalid TrackSettings
    /// throws before any field is assigned. The coordinates are set to zero first and then
    /// overwritten with c, d and e.
    /// </summary>
    internal ClipTrack(DocumentContext a, TrackSettings b, float c, float d, float e, string f) : base(a, -1, NodeKind.None) {
        startX = 0f;
        startY = 0f;
        scale = 0f;
        b.EnsureValid();
        pageSettings = b;
        startX = c;
        startY = d;
        scale = e;
        label = f;
    }
    /// <summary>
    /// Builds an empty track for the copy path. pageSettings stays unset here, so GetSettings and
    /// ResetState rely on a later SetSettings or copy having supplied it.
    /// </summary>
    internal ClipTrack(DocumentContext a) : base(a, -1, NodeKind.None) {
        startX = 0f;
        startY = 0f;
        scale = 0f;
    }
    /// <summary>
    /// The visitor sees BeginClipTrack before any child and EndClipTrack after all of them,
    /// including the attached node.
    /// </summary>
    internal override void Accept(NodeVisitor a) {
        a.BeginClipTrack(this);
        VisitChildren(a);
        a.EndClipTrack(this);
    }

    /// <summary>
    /// Base children are visited first and the attached node last, so visitors see it after the
    /// ordinary children.
    /// </summary>
    internal override void VisitChildren(NodeVisitor a) {
        base.VisitChildren(a);
        bool b = attached != null;
        if (b) {
            attached.Visit(a);
        }
    }

    /// <summary>
    /// The attached node's visibility is changed before the track's own, so both always end up with
    /// the same value.
    /// </summary>
    internal override void SetVisible(bool a = true) {
        bool b = attached != null;
        if (b) {
            attached.SetVisible(a);
        }
        base.SetVisible(a);
    }

    /// <summary>
    /// Goes through the owner's reference table instead of assigning the field directly, so the
    /// table records the link under the named slot. Passing null clears it.
    /// </summary>
    public void SetAttached(AttachableNode a) {
        Owner.References.Assign<AttachableNode>(this, ref attached, StringTable.Get(-861093891), a);
    }

    /// <summary>
    /// Settings are revalidated on every read, not only at construction, because they may have been
    /// changed since.
    /// </summary>
    public TrackSettings GetSettings() {
        CheckAlive();
        pageSettings.EnsureValid();
        TrackSettings a = pageSettings;
        return a;
    }

    /// <summary>
    /// Clip text loaded from storage stays in pendingClipList and is parsed only on first access.
    /// It is then cleared, so later calls reuse the parsed list. With no pending text, an empty
    /// list is created on demand and never returned as null.
    /// </summary>
    internal System.Collections.Generic.SortedList<int, ClipEntry> GetClips() {
        bool a = pendingClipList != null;
        System.Collections.Generic.SortedList<int, ClipEntry> b;
        if (a) {
            LoadClips(pendingClipList);
            pendingClipList = null;
            b = clips;
        } else {
            b = clips ?? (clips = new System.Collections.Generic.SortedList<int, ClipEntry>());
        }
        return b;
    }

    /// <summary>
    /// Each entry's key is its position in the split text, not a running count. Entries that
    /// ClipEntry.Parse rejects with null are skipped and leave a gap. For example, three segments
    /// where the middle one fails give keys 0 and 2. SortedList.Add throws ArgumentException if
    /// clips already holds one of those keys.
    /// </summary>
    internal void LoadClips(string a) {
        clips = clips ?? new System.Collections.Generic.SortedList<int, ClipEntry>();
        // The text is split on ';' only when it contains the StringTable marker. Otherwise the
        // whole text is parsed as a single entry at key 0.
        string[] c = a.Contains(StringTable.Get(-861241720)) ? a.Split(new char[] {';'}) : new string[] {a};
        for (int d = 0; d < c.Length; d++) {
            ClipEntry e = ClipEntry.Parse(c[d]);
            bool f = e != null;
            if (f) {
                clips.Add(d, e);
            }
        }
    }

    /// <summary>
    /// Returns unparsed pending text verbatim, so a track that was loaded and never read saves
    /// exactly what it loaded. An absent or empty list saves as an empty string.
    /// </summary>
    internal string SaveClips() {
        string b;
        bool e = pendingClipList != null;
        if (e) {
            b = pendingClipList;
        } else {
            bool f = clips == null || clips.Count == 0;
            if (f) {
                b = string.Empty;
            } else {
                System.Text.StringBuilder c = new System.Text.StringBuilder();
                // SortedList keys are ascending, so the last key is the highest position to write.
                int d = clips.Keys[clips.Keys.Count - 1];
                // Every position from 0 to the highest key gets a separator, even when no entry
                // exists there. Gaps therefore keep their place: keys 0 and 2 with formats "A" and
                // "C" give "A;;C".
                for (int a = 0; a <= d; a++) {
                    ClipEntry j;
                    bool g = clips.TryGetValue(a, out j);
                    if (g) {
                        c.Append(j.Format());
                    }
                    bool h = a < d;
                    if (h) {
                        c.Append(';');
                    }
                }
                b = c.ToString();
            }
        }
        return b;
    }

    /// <summary>
    /// Copies the settings and a clone of the attached node rather than the same instance, so the
    /// copy's attachment is registered separately through SetAttached.
    /// </summary>
    internal override void ShallowCopyFrom(ModelObject a) {
        ClipTrack b = (ClipTrack)a;
        SetSettings(b.GetSettings());
        SetAttached(b.attached == null ? null : b.attached.Clone());
        base.ShallowCopyFrom(a);
    }

    /// <summary>
    /// Plain fields are copied as values. The clip list is copied in whichever form the source
    /// holds it: pending text as is, or parsed entries cloned one by one so the two tracks never
    /// share a ClipEntry. If the source has neither, this track's clips are left unchanged.
    /// </summary>
    internal override void CopyFields(ModelObject a) {
        ClipTrack b = (ClipTrack)a;
        flags = b.flags;
        startX = b.startX;
        offset = b.offset;
        startY = b.startY;
        scale = b.scale;
        extra = b.extra;
        bool c = b.pendingClipList != null;
        if (c) {
            pendingClipList = b.pendingClipList;
        } else {
            bool d = b.clips != null;
            if (d) {
                clips = new System.Collections.Generic.SortedList<int, ClipEntry>();
                foreach (System.Collections.Generic.KeyValuePair<int, ClipEntry> f in b.clips) {
                    clips.Add(f.Key, f.Value.Clone());
                }
            }
        }
        label = b.label;
        notes = b.notes;
        base.CopyFields(a);
    }

    /// <summary>
    /// Clears the clips in both forms, pending text and parsed list, so a later GetClips returns an
    /// empty list instead of reloading old text.
    /// </summary>
    internal override void ResetState() {
        bool a = attached != null;
        if (a) {
            attached.Reset();
        }
        pendingClipList = null;
        bool b = clips != null;
        if (b) {
            clips.Clear();
        }
        pageSettings.Reset();
        base.ResetState();
    }
}
/// <summary>
/// Each Register call adds one name with read-write access. The last two names are the shared pair
/// that most registries here also register.
/// </summary>
internal sealed class BasicPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861534634), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861783028), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534653), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534531), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534342), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534548), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534567), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534581), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534496), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534499), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534517), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534427), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534448), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534357), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861018133), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861243413), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534464), PropertyAccess.ReadWrite);
    }
}
internal sealed partial class LinkedSourceNode : BoundedNode {
    /// <summary>
    /// The source is checked before SetLinkedSource, so a null source throws ArgumentException
    /// before any link is created.
    /// </summary>
    internal LinkedSourceNode(DocumentContext a, ContentNode b, RectangleF c, RectangleF d) : base(a, c, d) {
        EnsureSource(b);
        SetLinkedSource(b);
    }
    /// <summary>
    /// Restores the link field from XML through the owner's reference table, using the same named
    /// slot that AttachLink assigns, before the base reads its own data.
    /// </summary>
    internal override void ReadXml(System.Xml.XmlElement a) {
        Owner.References.Read<SourceLink>(this, a, ref linkedSource, StringTable.Get(-861780907));
        base.ReadXml(a);
    }

    internal override void Accept(NodeVisitor a) {
        a.BeginLinkedSource(this);
        VisitChildren(a);
        a.EndLinkedSource(this);
    }

    /// <summary>
    /// Rejects a link whose source is null, then registers the link in the owner's reference table
    /// under the shared slot name.
    /// </summary>
    private void AttachLink(SourceLink a) {
        EnsureSource(a.GetSource());
        Owner.References.Assign<SourceLink>(this, ref linkedSource, StringTable.Get(-861780907), a);
    }

    /// <summary>
    /// Returns null when there is no link, and otherwise whatever source the link currently holds.
    /// </summary>
    public ContentNode GetLinkedSource() {
        ContentNode a = GetLink() == null ? null : GetLink().GetSource();
        return a;
    }

    /// <summary>
    /// The first call creates and registers a SourceLink. Later calls retarget the existing link,
    /// so the registered link object stays the same.
    /// </summary>
    private void SetLinkedSource(ContentNode a) {
        EnsureSource(a);
        bool b = GetLink() == null;
        if (b) {
            AttachLink(new SourceLink(a, Owner));
        } else {
            GetLink().SetSource(a);
        }
    }

    /// <summary>
    /// Rechecks that the link still has a source before the base refreshes, so a link that lost its
    /// source fails with ArgumentException here. A node without a link reaches
    /// GetLink().GetSource() with a null link.
    /// </summary>
    internal override void RefreshSource() {
        EnsureSource(GetLink().GetSource());
        base.RefreshSource();
    }

    /// <summary>
    /// Shared guard for every path that sets or refreshes the source. The message is formatted from
    /// two StringTable entries.
    /// </summary>
    private void EnsureSource(ContentNode a) {
        bool b = a == null;
        if (b) {
            throw new ArgumentException(string.Format(StringTable.Get(-861043792), StringTable.Get(-861780907), StringTable.Get(-861094036)));
        }
    }

    /// <summary>
    /// Only the link's visibility is set, and nothing happens when there is no link.
    /// </summary>
    internal override void SetVisible(bool a = true) {
        bool b = GetLink() != null;
        if (b) {
            GetLink().SetVisible(a);
        }
    }

    /// <summary>
    /// Options of type LinkRenderOptions are switched to Linked mode before the base applies them.
    /// </summary>
    internal override void ApplyRenderOptions(RenderOptions a) {
        LinkRenderOptions b = a as LinkRenderOptions;
        bool c = b != null;
        if (c) {
            b.SetMode(LinkRenderMode.Linked);
        }
        base.ApplyRenderOptions(a);
    }

    /// <summary>
    /// Builds the copy inside context b, which can differ from this node's owner. Deep or shallow
    /// copying runs before CopyFields, so the field copy comes last.
    /// </summary>
    internal override ModelObject CreateCopy(bool a, DocumentContext b) {
        CheckAlive();
        LinkedSourceNode c = new LinkedSourceNode(b);
        bool d = a;
        if (d) {
            c.DeepCopyFrom(this);
        } else {
            c.ShallowCopyFrom(this);
        }
        c.CopyFields(this);
        ModelObject e = c;
        return e;
    }

    internal override void ShallowCopyFrom(ModelObject a) {
        LinkedSourceNode b = (LinkedSourceNode)a;
        SetLinkedSource(b.GetLinkedSource());
        base.ShallowCopyFrom(a);
    }

    /// <summary>
    /// The linked source is cloned into this node's own owner, so the copy gets its own source
    /// instead of pointing at the original. When the source has no linked node, the link is left as
    /// it is.
    /// </summary>
    internal override void DeepCopyFrom(ModelObject a) {
        LinkedSourceNode b = (LinkedSourceNode)a;
        bool c = b.GetLinkedSource() != null;
        if (c) {
            SetLinkedSource((ContentNode)b.GetLinkedSource().Clone(true, Owner, null, -1));
        }
        base.DeepCopyFrom(b);
    }
}
internal sealed class TextPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861263248), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535189), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861219053), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535207), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535114), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535134), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535139), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535160), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535069), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535075), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class MinimalPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
/// <summary>
/// Besides its registered names, it maps a getter and a setter name onto the target's expression
/// text.
/// </summary>
internal sealed class ValueExpressionFunctions : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861534828), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861242534), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }

    /// <summary>
    /// The target must be a ValueExpression, or the cast throws InvalidCastException. Names not
    /// matched below fall through to the base.
    /// </summary>
    protected override ScriptValue EvaluateFunction(string a, ScriptValue b, ScriptValue[] c) {
        ValueExpression d = (ValueExpression)b.GetTarget();
        if (a == StringTable.Get(-861783877)) {
            return CreateString(d.GetExpression());
        }
        if (a == StringTable.Get(-861783893)) {
            // The setter reads only the first argument and needs at least one, or indexing c[0]
            // throws IndexOutOfRangeException. It returns undefined rather than the new value.
            d.SetExpression(c[0].ToString());
            return CreateUndefined();
        }
        return base.EvaluateFunction(a, b, c);
    }
}
internal sealed class BoolPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class StringFunctionRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860174353), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861522905), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861242534), PropertyAccess.ReadWrite);
    }

    protected override ScriptValue EvaluateFunction(string a, ScriptValue b, ScriptValue[] c) {
        TextValueSource d = (TextValueSource)b.GetTarget();
        // Two names each map onto the same getter and the same setter, so either spelling reads or
        // writes the target's text.
        if (a == StringTable.Get(-860174369) || a == StringTable.Get(-861783877)) {
            return CreateString(d.GetText());
        }
        if (a == StringTable.Get(-860174389) || a == StringTable.Get(-861783893)) {
            d.SetText(c[0].ToString());
            return CreateUndefined();
        }
        return base.EvaluateFunction(a, b, c);
    }
}
/// <summary>
/// Registers the image's names, including several shared with the other registries, and maps getter
/// and setter names onto the image path.
/// </summary>
internal sealed class ImagePropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860174353), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534739), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860985275), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861264058), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861522426), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535450), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535447), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535458), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535485), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535480), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861927239), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860175280), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534690), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861010516), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861219320), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861263511), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861263987), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861263880), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860175280), PropertyAccess.ReadWrite);
    }

    protected override ScriptValue EvaluateFunction(string a, ScriptValue b, ScriptValue[] c) {
        ImageProperties d = (ImageProperties)b.GetTarget();
        if (a == StringTable.Get(-860174369) || a == StringTable.Get(-860175295)) {
            // A missing path becomes a script null rather than a string, so callers can tell "no
            // path" apart from an empty path.
            if (d.GetPath() != null) {
                return CreateString(d.GetPath());
            }
            return CreateNull();
        }
        if (a == StringTable.Get(-860174389) || a == StringTable.Get(-860175170)) {
            d.SetPath(c[0].ToString());
            return CreateUndefined();
        }
        return base.EvaluateFunction(a, b, c);
    }
}
internal sealed class FramePropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861535655), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861737341), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861927239), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861011771), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861011298), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861535670), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class ShapePropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861243413), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed partial class BitmapSource : ImageSourceBase, IImageProvider<Bitmap>, IDisposable {
    private BitmapSource(Bitmap a, PaletteInfo b, bool c = false) {
        opacity = 255;
        if (a == null) {
            throw new ArgumentNullException(StringTable.Get(-861669886));
        }
        bitmap = a;
        palette = b;
        ownsBitmap = c;
    }

    public BitmapSource(ImageHandle a, PaletteInfo b, bool c = false) {
        opacity = 255;
        if (a == null) {
            throw new ArgumentNullException(StringTable.Get(-861669769));
        }
        bitmap = a.ToBitmap();
        palette = b;
        ownsBitmap = c;
    }

    public ImageSourceBase Clone() {
        BitmapSource i = new BitmapSource(bitmap, palette, ShouldOwnCopy());
        return i;
    }
}
/// <summary>
/// Turns a percentage into a radius measured against the box diagonal divided by √2.
/// </summary>
internal sealed class GaussianCurve : CurveGenerator {
    protected override CurveResult ComputeCurve(CurveContext a, double b) {
        // The input is a percentage, so 10 becomes 0.1.
        double e = b / 100d;
        double h = Math.Pow(a.GetBounds().GetWidth().ToUnit(LengthUnit.Points), 2d);
        // Width and height are converted to points first. The radius is the fraction times
        // √(w²+h²)/√2. For a 300×400 box the diagonal is 500, divided by √2 that is about 353.55,
        // and at 10% the radius is about 35.36. For a square of side s the factor reduces to s, so
        // the radius is simply that percentage of the side.
        CurveValue k = CurveFactory.FromRadius(e * (Math.Sqrt(h + Math.Pow(a.GetBounds().GetHeight().ToUnit(LengthUnit.Points), 2d)) / Math.Sqrt(2d)));
        return k;
    }
}
/// <summary>
/// Renames two function names before delegating, so the base resolves the suffixed form.
/// </summary>
internal sealed class SuffixedNameResolver : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861342745), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861521430), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861521466), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534690), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }

    protected override ScriptValue EvaluateFunction(string a, ScriptValue b, ScriptValue[] c) {
        if (a == StringTable.Get(-860175525) || a == StringTable.Get(-860175541)) {
            // Only these two names get the suffix. All other names reach the base unchanged.
            a += StringTable.Get(-860175429);
        }
        return base.EvaluateFunction(a, b, c);
    }
}
internal sealed partial class ReferenceNode : AttachableNode {
    /// <summary>
    /// A null target throws ArgumentException. Otherwise the target is passed through Adopt before
    /// it is stored.
    /// </summary>
    internal ReferenceNode(DocumentContext a, ReferenceTarget b) : base(a) {
        bool c = b == null;
        if (c) {
            throw new ArgumentException(string.Format(StringTable.Get(-861780800), StringTable.Get(-861269185), StringTable.Get(-861108411)));
        }
        reference = Adopt(b);
    }

    /// <summary>
    /// Resolves the target from an XML attribute through the owner before the base reads the rest
    /// of the element.
    /// </summary>
    internal override void ReadXml(System.Xml.XmlElement a) {
        reference = ReferenceTarget.Resolve(Owner, XmlHelper.GetAttribute(a, StringTable.Get(-861269185), true));
        base.ReadXml(a);
    }

    /// <summary>
    /// Validates the stored target on every read, so a target that has since become invalid
    /// surfaces here.
    /// </summary>
    public ReferenceTarget GetReference() {
        CheckAlive();
        reference.Validate();
        ReferenceTarget a = reference;
        return a;
    }

    /// <summary>
    /// The new target is validated before it is stored, and a null target throws on the Validate
    /// call. Unlike the constructor, it is stored without Adopt.
    /// </summary>
    public void SetReference(ReferenceTarget a) {
        CheckAlive();
        a.Validate();
        reference = a;
    }

    /// <summary>
    /// Same copy order as LinkedSourceNode: the deep or shallow pass first, then CopyFields.
    /// </summary>
    internal override ModelObject CreateCopy(bool a, DocumentContext b) {
        CheckAlive();
        ReferenceNode c = new ReferenceNode(b);
        bool d = a;
        if (d) {
            c.DeepCopyFrom(this);
        } else {
            c.ShallowCopyFrom(this);
        }
        c.CopyFields(this);
        ModelObject e = c;
        return e;
    }

    internal override void DeepCopyFrom(ModelObject a) {
        ReferenceNode b = (ReferenceNode)a;
        // A SharedReferenceTarget is not cloned. Both nodes then refer to the same validated
        // target through Adopt. Any other target gets its own Clone.
        bool c = !(b.reference is SharedReferenceTarget);
        if (c) {
            reference = b.reference.Clone();
        } else {
            reference = Adopt(b.GetReference());
        }
    }
}
internal sealed class MinimalPropertyRegistry2 : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class TimePropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861001348), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class SizePropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class AnglePropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861927239), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class OffsetPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed partial class CompositeNode : ContentNode {
    /// <summary>
    /// Children are visited before the base content, and both between BeginComposite and
    /// EndComposite.
    /// </summary>
    internal override void Accept(NodeVisitor a) {
        a.BeginComposite(this);
        VisitChildren(a);
        base.VisitContent(a);
        a.EndComposite(this);
    }

    internal override void CopyFields(ModelObject a) {
        CompositeNode b = (CompositeNode)a;
        children = b.children;
        base.CopyFields(a);
    }
}
internal sealed class ColorPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860985275), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534690), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861263987), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861263880), PropertyAccess.ReadWrite);
    }
}
internal sealed class BlendPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861522129), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861920955), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class ScalePropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861215139), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534690), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
/// <summary>
/// Reads or writes the target's Value as a string, and every name still reaches the base
/// evaluation.
/// </summary>
internal sealed class FieldAccessFunction : FunctionRegistry {
    protected override ScriptValue EvaluateFunction(string a, ScriptValue b, ScriptValue[] c) {
        FieldAccessor d = (FieldAccessor)b.GetTarget();
        if (a == StringTable.Get(-860174369)) {
            return CreateString(d.Value);
        }
        if (a == StringTable.Get(-860174389)) {
            // After assigning, the call still goes on to the base evaluation, whose result is
            // returned.
            d.Value = c[0].ToString();
        }
        return base.EvaluateFunction(a, b, c);
    }
}
internal sealed class RotationPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861534690), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class EasingPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class MaskPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class TextStylePropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
internal sealed class TextLayoutPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861522426), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860994443), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860994322), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860994429), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861272620), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861522423), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861522329), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861522346), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861522363), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861522252), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860994820), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861219320), PropertyAccess.ReadWrite);
    }
}
internal sealed class DelayPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-861243413), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
/// <summary>
/// Adds the item's value as an extra property before the base formatting runs.
/// </summary>
internal sealed class ResultFormatter : ResultFormatterBase {
    protected override void FormatResult(ScriptValue a) {
        FormattedItem b = (FormattedItem)a.GetTarget();
        // A null target stops here, so the base formatting is skipped as well.
        if (b == null) {
            return;
        }
        if (b.GetValue() != null) {
            // The runtime type of the value, not a declared type, is passed to CreateObject, so
            // the script object matches the value actually stored.
            SetProperty(a, StringTable.Get(-861520424), CreateObject(b.GetValue(), b.GetValue().GetType()));
        }
        base.FormatResult(a);
    }
}
internal sealed class FillPropertyRegistry : PropertyRegistry {
    public override void RegisterProperties() {
        Register(StringTable.Get(-860914915), PropertyAccess.ReadWrite);
        Register(StringTable.Get(-861534676), PropertyAccess.ReadWrite);
    }
}
