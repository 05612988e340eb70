/// <summary>
/// Combines several Layer objects into one layer and keeps them as an ordered list of children, one
/// of them marked primary. The group's own size, visibility, lock state, transform, value range,
/// style and layout are read from or written to the primary. Drawing, flushing, margins, alpha,
/// rotation, scaling, cropping and similar operations are instead forwarded to every child in list
/// order. Children are attached through ebys(this) and checked through ebxv(), so a layer already
/// owned by another group is rejected. Most forwarding methods run inside lock(dnxj) with dnxx() in
/// a finally block, and a GroupProxy installed by each constructor forwards availability, source,
/// update and paint calls to the primary.
/// </summary>
internal sealed class LayerGroup : LayerBase {
    /// <summary>
    /// Holds the children in insertion order. Draw and SaveLayers walk them in this order, and the
    /// index appended to vim messages is a position in this list.
    /// </summary>
    private readonly System.Collections.Generic.List<Layer> childLayers;
    /// <summary>
    /// Stays PixelFormat.LittleEndian when the group starts empty; otherwise the constructor copies
    /// it from the primary's ebru().drlx(). SaveToStream hands it to the writer, and SetFormat
    /// replaces it.
    /// </summary>
    private PixelFormat format;
    /// <summary>
    /// Null until SetPrimary is called, and null again after ReleaseResources. GetPrimary throws
    /// vil while it is null.
    /// </summary>
    private Layer primaryLayer;
    public LayerGroup(Layer layer) {
        childLayers = new System.Collections.Generic.List<Layer>();
        format = PixelFormat.LittleEndian;
        if (layer == null) {
            throw new System.ArgumentNullException(StringTable.zlf(-881639592));
        }
        // AddChild must come before SetPrimary. AddChild sets the layer's owner through
        // ebys(this), and SetPrimary throws vil for any layer whose ebxv() is not this group.
        AddChild(layer);
        format = layer.ebru().drlx();
        SetPrimary(layer);
        bfni(new LayerGroup.GroupProxy(this));
    }
    public LayerGroup(Layer[] layers) {
        childLayers = new System.Collections.Generic.List<Layer>();
        format = PixelFormat.LittleEndian;
        if (layers == null) {
            throw new System.ArgumentNullException(StringTable.zlf(-881639595));
        }
        // An empty array leaves the group with no children, no primary and the LittleEndian
        // format. GetPrimary, and every member that reads through it, throws vil until a primary
        // is set.
        if (layers.Length != 0) {
            AddChildren(layers);
            // The first element becomes primary only after all elements are owned; for example,
            // [a, b, c] gives children a, b and c, with a as primary.
            SetPrimary(layers[0]);
            format = GetPrimary().ebru().drlx();
        }
        bfni(new LayerGroup.GroupProxy(this));
    }
    public override bool IsVisible {
        get {
            return GetPrimary().IsVisible;
        }
        set {
        }
    }
    public override bool IsLocked {
        get {
            return GetPrimary().IsLocked;
        }
    }
    public override ImageFileFormat ImageFormat {
        get {
            return ImageFileFormat.Tiff;
        }
    }
    public override bool IsEnabled {
        get {
            return GetPrimary().ebru().drlk();
        }
        set {
            // The value is written through the primary's ebru().drll, and then ebsa() is called on
            // the primary.
            GetPrimary().ebru().drll(value);
            GetPrimary().ebsa();
        }
    }
    public PixelFormat GetFormat() {
        cslk();
        return format;
    }
    public void SetFormat(PixelFormat value) {
        cslk();
        format = value;
        ebyd(true);
    }
    public override double Minimum {
        get {
            // When the primary has no drpb() value, the base Minimum is reported; otherwise that
            // value's chfl() is.
            if (GetPrimary().ebru().drpb() == null) {
                return base.Minimum;
            }
            return GetPrimary().ebru().drpb().chfl();
        }
        set {
            // The setter keeps the current upper bound, taken from drpf() or base.Maximum,
            // rewrites both bounds through SetRange and then calls ebyd(true).
            if (GetPrimary().ebru().drpf() == null) {
                SetRange(value, base.Maximum);
            } else {
                SetRange(value, GetPrimary().ebru().drpf().chfl());
            }
            ebyd(true);
        }
    }
    public override double Maximum {
        get {
            if (GetPrimary().ebru().drpf() == null) {
                return base.Maximum;
            }
            return GetPrimary().ebru().drpf().chfl();
        }
        set {
            // Mirrors the Minimum setter: the current lower bound is kept and both bounds are
            // rewritten.
            if (GetPrimary().ebru().drpb() == null) {
                SetRange(base.Minimum, value);
            } else {
                SetRange(GetPrimary().ebru().drpb().chfl(), value);
            }
            ebyd(true);
        }
    }
    public override Matrix2 Transform {
        get {
            return GetPrimary().Transform;
        }
        set {
            GetPrimary().Transform = value;
        }
    }
    public override int Index {
        get {
            cslk();
            return GetPrimary().Index;
        }
    }
    public Layer GetPrimary() {
        cslk();
        // Any access to the primary through this method calls cslk() and gets vil, never null,
        // when no primary is set.
        if (primaryLayer == null) {
            throw new vil(StringTable.zlf(-881639634));
        }
        return primaryLayer;
    }
    public void SetPrimary(Layer layer) {
        cslk();
        // Null is accepted and clears the primary. A non-null layer must already be owned by this
        // group, so add it with AddChild or AddChildren first.
        if (layer != null && (object)layer.ebxv() != (object)this) {
            throw new vil(StringTable.zlf(-881639655));
        }
        primaryLayer = layer;
    }
    public Layer[] GetChildren() {
        cslk();
        // Returns a copy, so callers can iterate it while the group's list changes, and writes to
        // the array do not affect the group.
        Layer[] children = new Layer[childLayers.Count];
        childLayers.CopyTo(children, 0);
        return children;
    }
    public override int Height {
        get {
            cslk();
            return GetPrimary().Height;
        }
    }
    public override int Width {
        get {
            cslk();
            return GetPrimary().Width;
        }
    }
    public sealed override bool IsReady {
        get {
            Layer[] children = GetChildren();
            bool ready = true;
            // Stops at the first child that is not ready. An empty group reports true because
            // ready starts as true.
            for (int i = 0; i < children.Length; i++) {
                ready = children[i].IsReady;
                if (!ready) {
                    break;
                }
            }
            return ready;
        }
    }
    public wk GetLayout() {
        return primaryLayer.ebrv();
    }
    public void SetLayout(wk layout) {
        primaryLayer.ebrw(layout);
    }
    public override float Opacity {
        get {
            // Unlike the other getters backed by the primary, this one falls back to base.Opacity
            // when no primary is set.
            if (primaryLayer != null) {
                return primaryLayer.Opacity;
            }
            return base.Opacity;
        }
    }
    public override kyu Style {
        get {
            return primaryLayer.Style;
        }
        set {
            primaryLayer.Style = value;
        }
    }
    internal override bool HasAnyDirtyChild() {
        // Returns true at the first child that reports a dirty child, and asks the base class only
        // when none does.
        for (int count = GetChildren().Length, i = 0; i < count; i++) {
            if (GetChildren()[i].HasAnyDirtyChild()) {
                return true;
            }
        }
        return base.HasAnyDirtyChild();
    }
    public void RefreshChildren() {
        foreach (Layer child in GetChildren()) {
            child.ebrx();
        }
    }
    public override void Draw(DrawParameters parameters, int mode, ActionOwner owner) {
        lock (dnxj) {
            try {
                dnxw();
                // Children are passed to bfno in list order, so earlier entries are drawn before
                // later ones.
                foreach (Layer child in childLayers) {
                    child.bfno(parameters, mode, owner);
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void SetRange(double minimum, double maximum) {
        // Both bounds go through Convert.ToUInt32, which rounds to the nearest integer with ties
        // to even: 2.5 becomes 2 and 3.5 becomes 4. A value below -0.5 throws OverflowException.
        GetPrimary().ebru().drpc(new iua(System.Convert.ToUInt32(minimum)));
        GetPrimary().ebru().drpg(new iua(System.Convert.ToUInt32(maximum)));
    }
    public sealed override void Flush() {
        lock (dnxj) {
            try {
                dnxw();
                foreach (Layer child in GetChildren()) {
                    child.Flush();
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void Apply(Brush brush) {
        lock (dnxj) {
            try {
                dnxw();
                // Only the primary receives the brush here; ApplyToChildren sends it to every
                // child.
                GetPrimary().Apply(brush);
            } finally {
                dnxx();
            }
        }
    }
    public void ApplyToChildren(Brush brush) {
        lock (dnxj) {
            try {
                dnxw();
                foreach (Layer child in GetChildren()) {
                    child.Apply(brush);
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void ApplyStyle(float amount, bool flag, Matrix2 matrix) {
        lock (dnxj) {
            try {
                dnxw();
                foreach (Layer child in GetChildren()) {
                    child.ApplyStyle(amount, flag, matrix);
                }
            } finally {
                dnxx();
            }
        }
    }
    public void AddChild(Layer layer) {
        cslk();
        // A layer with no owner, or one already owned by this group, is accepted, and its owner is
        // set before it is appended. Adding a layer that is already a child appends a second
        // entry, and a null layer throws NullReferenceException at ebxv().
        if (layer.ebxv() == null || (object)layer.ebxv() == (object)this) {
            layer.ebys(this);
            childLayers.Add(layer);
            return;
        }
        throw new vil(StringTable.zlf(-881639460));
    }
    public void AddChildrenFrom(LayerGroup group) {
        // The count is read once, so when group is this same group only the original children are
        // processed; for example, 3 children give 3 iterations even though the list grows to 6.
        for (int count = group.childLayers.Count, i = 0; i < count; i++) {
            Layer source = group.childLayers[i];
            if (source != null) {
                // Null entries are skipped. The result of Layer.ebry goes through AddChild, so it
                // must have no owner or be owned by this group.
                Layer copy = Layer.ebry(source);
                AddChild(copy);
            }
        }
    }
    public void AddChildren(Layer[] layers) {
        cslk();
        if (layers == null) {
            throw new vil(StringTable.zlf(-881639503));
        }
        // The whole array is checked before any layer is changed. A null or foreign-owned entry at
        // any position therefore throws vil with no layer reparented or added.
        for (int i = 0; i < layers.Length; i++) {
            if (layers[i] == null) {
                throw new vil(StringTable.zlf(-881639522));
            }
            if ((object)layers[i].ebxv() != (object)this && layers[i].ebxv() != null) {
                throw new vil(StringTable.zlf(-881639460));
            }
        }
        foreach (Layer layer in layers) {
            layer.ebys(this);
        }
        childLayers.AddRange(layers);
    }
    public void InsertChild(int index, Layer layer) {
        cslk();
        if (layer == null) {
            throw new vil(StringTable.zlf(-881641400));
        }
        if ((object)layer.ebxv() != (object)this && layer.ebxv() != null) {
            throw new vil(StringTable.zlf(-881639460));
        }
        // Valid positions run from 0 to Count - 1; for example, with 3 children only 0, 1 and 2
        // are accepted.
        if (childLayers.Count <= index || index < 0) {
            throw new vil(StringTable.zlf(-881641380));
        }
        childLayers.Insert(index, layer);
    }
    public Layer RemoveChild(int index) {
        cslk();
        Layer removed;
        // An index outside 0 to Count - 1 throws vil. Within the range, neither the primary nor
        // the last remaining child can be removed.
        if (index >= 0 && index < childLayers.Count) {
            removed = childLayers[index];
            if ((object)GetPrimary() == (object)removed) {
                throw new vil(StringTable.zlf(-881641421));
            }
            if (childLayers.Count > 1) {
                childLayers.RemoveAt(index);
            } else {
                throw new vil(StringTable.zlf(-881641450));
            }
        } else {
            throw new vil(StringTable.zlf(-881641272));
        }
        return removed;
    }
    public void RemoveChild(Layer layer) {
        cslk();
        if (layer == null) {
            throw new System.ArgumentNullException(StringTable.zlf(-881641252));
        }
        // Ownership is checked through ebxv() rather than list membership. After that, the same
        // primary and last-child rules as the index overload apply.
        if ((object)layer.ebxv() != (object)this) {
            throw new System.ArgumentOutOfRangeException(StringTable.zlf(-881641303), StringTable.zlf(-881641310));
        }
        if ((object)GetPrimary() == (object)layer) {
            throw new vil(StringTable.zlf(-881641421));
        }
        if (childLayers.Count > 1) {
            childLayers.Remove(layer);
            return;
        }
        throw new vil(StringTable.zlf(-881641450));
    }
    public override void bfom(int width, int height, gtb mode) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                foreach (Layer child in childLayers) {
                    // Every child gets the same width, height and mode through ebyk; unlike
                    // ScaleTo, no child is sized relative to the others.
                    child.ebyk(width, height, mode);
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void bfom(int width, int height, iud settings) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                foreach (Layer child in childLayers) {
                    child.ebyk(width, height, settings);
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void SetOffsetX(int offset, gtb mode) {
        lock (dnxj) {
            try {
                cslk();
                foreach (Layer child in childLayers) {
                    child.ebyn(offset, mode);
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void SetOffsetY(int offset, gtb mode) {
        lock (dnxj) {
            try {
                cslk();
                foreach (Layer child in childLayers) {
                    child.ebyo(offset, mode);
                }
            } finally {
                dnxx();
            }
        }
    }
    public void ScaleTo(int width, int height, gtb mode) {
        // The ratios come from the group's Width and Height, which are the primary's, and each
        // child's scaled size is rounded half up. For example, a 200x100 primary scaled to 300x150
        // gives a ratio of 1.5, so a 101x51 child becomes (int)(151.5 + 0.5) = 152 by (int)(76.5 +
        // 0.5) = 77.
        double scaleX = (double)width / (double)Width;
        double scaleY = (double)height / (double)Height;
        int childWidth, childHeight;
        foreach (Layer child in childLayers) {
            childWidth = (int)(scaleX * child.Width + 0.5);
            childHeight = (int)(scaleY * child.Height + 0.5);
            child.ebyk(childWidth, childHeight, mode);
        }
    }
    public override void SetMargins(ImageRegion region) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                // The region is rejected with ArgumentException before any child is touched when
                // ehnt() is true or when any of ehnd(), ehnf(), ehnh() or ehnj() is negative.
                if (region.ehnt() || region.ehnd() < 0 || region.ehnf() < 0 || region.ehnh() < 0 || region.ehnj() < 0) {
                    throw new System.ArgumentException(StringTable.zlf(-881627760), StringTable.zlf(-881641105));
                }
                for (int i = 0; i < childLayers.Count; i++) {
                    try {
                        childLayers[i].SetMargins(region);
                    } catch (System.Exception ex) {
                        // A child failure stops the loop and is rethrown as vim with the child's
                        // index appended to the message; for example, a failure on the third child
                        // ends in 2. Children before it have already been updated.
                        throw new vim(StringTable.zlf(-881627530) + i, ex);
                    }
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void Normalize() {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                for (int i = 0; i < childLayers.Count; i++) {
                    try {
                        // Follows the same pattern as SetMargins: the loop stops at the first
                        // failing child and reports its index through vim.
                        childLayers[i].Normalize();
                    } catch (System.Exception ex) {
                        throw new vim(StringTable.zlf(-881627604) + i, ex);
                    }
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void SetAlpha(byte alpha) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                for (int i = 0; i < childLayers.Count; i++) {
                    try {
                        childLayers[i].SetAlpha(alpha);
                    } catch (System.Exception ex) {
                        throw new vim(StringTable.zlf(-881627620) + i, ex);
                    }
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void Invert() {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                for (int i = 0; i < childLayers.Count; i++) {
                    try {
                        childLayers[i].Invert();
                    } catch (System.Exception ex) {
                        throw new vim(StringTable.zlf(-881627620) + i, ex);
                    }
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void SetRotation(double angle, int mode) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                for (int i = 0; i < childLayers.Count; i++) {
                    try {
                        childLayers[i].SetRotation(angle, mode);
                    } catch (System.Exception ex) {
                        throw new vim(StringTable.zlf(-881627620) + i, ex);
                    }
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void SetRotation(double angle) {
        // The single-argument form passes -1 as the mode.
        SetRotation(angle, -1);
    }
    public override void SetMargins(int left, int top, int right, int bottom) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                for (int i = 0; i < childLayers.Count; i++) {
                    try {
                        childLayers[i].SetMargins(left, top, right, bottom);
                    } catch (System.Exception ex) {
                        throw new vim(StringTable.zlf(-881627530) + i, ex);
                    }
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void SetLevel(int level) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                for (int i = 0; i < childLayers.Count; i++) {
                    try {
                        childLayers[i].SetLevel(level);
                    } catch (System.Exception ex) {
                        throw new vim(StringTable.zlf(-881627454) + i, ex);
                    }
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void SetOpacity(float opacity) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                for (int i = 0; i < childLayers.Count; i++) {
                    try {
                        childLayers[i].SetOpacity(opacity);
                    } catch (System.Exception ex) {
                        throw new vim(StringTable.zlf(-881627471) + i, ex);
                    }
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void SetScale(float x, float y, float z) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                for (int i = 0; i < childLayers.Count; i++) {
                    try {
                        childLayers[i].SetScale(x, y, z);
                    } catch (System.Exception ex) {
                        throw new vim(StringTable.zlf(-881627286) + i, ex);
                    }
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void SetScale(float scale) {
        // Uses the one value for all three axes.
        SetScale(scale, scale, scale);
    }
    public override void ApplyCrop(ImageRegion region, wfq options) {
        lock (dnxj) {
            try {
                dnxw();
                foreach (Layer child in GetChildren()) {
                    child.ApplyCrop(region, options);
                }
            } finally {
                dnxx();
            }
        }
    }
    public override void ApplyPixelOp(int operation, byte value, int mode) {
        // This method and ApplyFilter forward to each child without taking dnxj.
        foreach (Layer child in GetChildren()) {
            child.bfov(operation, value, mode);
        }
    }
    public override void ApplyFilter(int filter) {
        foreach (Layer child in GetChildren()) {
            child.bfow(filter);
        }
    }
    protected override void SaveToStream(System.IO.Stream stream) {
        cslk();
        // cslk() and bfoz() run before the stream is wrapped. The using block disposes the
        // ProfileReference once SaveLayers returns or throws.
        bfoz();
        using (ProfileReference reference = new ProfileReference(stream)) {
            rvy writer = anr.ahlx(reference, format);
            SaveLayers(writer);
        }
    }
    protected override void ReleaseResources() {
        cslk();
        // Each child is disposed, the list is emptied and the primary is cleared before the base
        // release, so GetPrimary throws vil afterwards.
        foreach (Layer child in childLayers) {
            child.Dispose();
        }
        childLayers.Clear();
        primaryLayer = null;
        base.ReleaseResources();
    }
    protected override void TransformRegion(ImageRegion region, int[] pixels) {
        cslk();
        GetPrimary().aiox(region, pixels);
    }
    internal override void SendMessage(object message) {
        // The message is sent as a two-element array holding this group and the message, with
        // ndo.deou() and an empty string as the other arguments to yth.
        object[] args = new object[2];
        args[0] = this;
        args[1] = message;
        ndo.deot().yth(ndo.deou(), "", args);
    }
    private void SaveLayers(rvy writer) {
        cslk();
        // The writer receives 0L and the ihz.ceds output before any child. Each child is then
        // written with its ebru(), ebrv(), Style and anow() values.
        writer.ehuo(0L);
        ihz.ceds(writer);
        for (int i = 0; i < childLayers.Count; i++) {
            Layer child = childLayers[i];
            // The flag is true only for the last child; for example, 3 children give false, false,
            // true.
            Layer.ebsc(child, writer, i == childLayers.Count - 1, child.ebru(), child.ebrv(), child.Style, child.anow());
        }
    }
    /// <summary>
    /// Installed through bfni by both constructors; it holds the owning group and forwards each
    /// call to that group's primary.
    /// </summary>
    private sealed class GroupProxy : csi, pqu {
        private readonly LayerGroup owner;
        public GroupProxy(LayerGroup owner) {
            this.owner = owner;
        }
        public bool IsAvailable {
            get {
                return owner.primaryLayer.IsAvailable;
            }
        }
        public qpb Source {
            get {
                return owner.primaryLayer.Source;
            }
        }
        public void Update(ImageRegion region, hvi target) {
            owner.cslk();
            // Update goes through GetPrimary, so it throws vil when there is no primary. Paint and
            // the two properties read the field directly.
            owner.GetPrimary().Update(region, target);
        }
        public void Paint(ImageRegion region, qpb source, nwy target) {
            owner.cslk();
            owner.primaryLayer.Paint(region, source, target);
        }
    }
}
