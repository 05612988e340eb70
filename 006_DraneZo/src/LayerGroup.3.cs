/*
 * Keeps an ordered list of child nodes and chooses one Layer, activeChild, to supply size,
 * visibility, opacity, origin and pixel writes. The header mirrors that size and is rewritten
 * after every resize, crop or update. Most public mutators lock dtft, call dtgj, delegate to a
 * private or internal worker that first calls cmzs, and call dtgk in a finally block. Palette
 * edits go through ApplyToPalettes or similar loops, which use each Layer's own palette or fall
 * back to the group palette. SaveTo writes the header and the optional group palette, rebuilds the
 * metadata node from fnco, then writes every child, while a LayerProxy forwards its calls to
 * whichever child is active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class LayerGroup : Element{
    /// <summary>
    /// Order matters: PruneGroups2 scans it by position and SaveTo writes children in this order.
    /// It may hold Layers and other Node kinds such as vty, sry and xxz.
    /// </summary>
    private List<Node> children;
    /// <summary>
    /// Width and height stored here are the fallback for GetWidth and GetHeight when no child is
    /// active. Margin, transparency and bit-depth accessors read and write it directly.
    /// </summary>
    private wuf header;
    /// <summary>
    /// Can become null after ClearChildren2, DisposeChildren, or RemoveChildCore of the active
    /// node. Several members dereference it without a check, so they need an active child.
    /// </summary>
    private Layer activeChild;
    /// <summary>
    /// When true, SaveTo writes one extra byte after the children and before the final bwdv call.
    /// </summary>
    private bool writeTrailer;
    private static readonly int reservedValue;

    /// <summary>
    /// The colors array is passed by ref so a transform can swap in a whole new array, as
    /// ResetPalette does. ApplyToPalettes stores whatever array is left after the call.
    /// </summary>
    private delegate void PaletteTransform(ref int[] colors, Palette palette);

    /// <summary>
    /// The layer must not already have an owner (ephh() non-null throws). The group then takes
    /// ownership of it and makes it the active child.
    /// </summary>
    public LayerGroup(Layer layer, Palette palette, bool option, byte optionValue, byte headerValue1, byte headerValue2, bool writeTrailer) {
        children = new List<Node>();
        if (layer == null) {
            throw new ArgumentNullException(ep.zui(1044667109));
        }
        if (layer.ephh() != null) {
            throw new ArgumentException(ep.zui(1044667120), ep.zui(1044667225));
        }
        Palette layerPalette = layer.ephi();
        // Three cases. If a palette is passed, its bkel count and the option values feed gcwi. If
        // none is passed and the layer has no palette, the jpx.csiu() palette becomes the group
        // palette. If the layer has its own palette, gcwi gets zeros, componentCount stays 0, and
        // the check below is skipped.
        byte packedFlags = 0;
        int componentCount = 0;
        if (palette != null) {
            packedFlags = wuf.gcwi(componentCount = palette.bkel(), true, option, optionValue);
        }
        else if (layerPalette == null) {
            layerPalette = jpx.csiu();
            int count = layerPalette.bkel();
            packedFlags = wuf.gcwi(count, true, false, 0);
            componentCount = count;
            palette = layerPalette;
        }
        else {
            packedFlags = wuf.gcwi(0, false, false, 0);
        }
        // Width and height are cast to ushort, so sizes above 65535 wrap; for example 70000
        // becomes 4464.
        wuf groupHeader = new wuf((ushort)layer.GetWidth(), (ushort)layer.GetHeight(), packedFlags, headerValue1, headerValue2);
        // When a count was derived from a palette, the header built from packedFlags must report
        // that same count. Otherwise qqm is thrown before the header is stored or the layer is
        // linked.
        if (groupHeader.gcwg() != componentCount && componentCount > 0) {
            throw new qqm(ep.zui(1044758931));
        }
        header = groupHeader;
        children.Add(layer);
        layer.epig(this);
        activeChild = layer;
        this.writeTrailer = writeTrailer;
        // In the third palette case palette is still null here, so the group gets no palette of
        // its own and relies on the layer's.
        ephj(palette);
        // Registers a LayerProxy that forwards its calls to this group's active child.
        fnde(new LayerProxy(this));
    }

    /// <summary>
    /// Adopts a ready-made header and nodes. Every pxs node is re-parented to this group. An xxz
    /// node whose gjpa name and three-byte gjoy value match the marker is parsed into fnco.
    /// </summary>
    private LayerGroup(wuf header, Node[] nodes, Palette palette, bool writeTrailer, Layer activeChild) : base(palette) {
        children = new List<Node>();
        this.header = header;
        foreach (Node node in nodes) {
            pxs owned = node as pxs;
            if (owned != null) {
                owned.epig(this);
            }
            xxz dataNode = node as xxz;
            if (dataNode != null) {
                // Any exception while reading a metadata node is caught and ignored. A malformed
                // node leaves fnco unchanged, and construction continues with the remaining nodes.
                try {
                    byte[] data = dataNode.gjoy();
                    byte[] marker = Encoding.ASCII.GetBytes(ep.zui(1044760420));
                    if (dataNode.gjpa() == ep.zui(1044760434) && data != null && data.Length == 3 &&
                        data[0] == marker[0] && data[1] == marker[1] && data[2] == marker[2]) {
                        omm reader = new omm(Encoding.UTF8);
                        using (MemoryStream _stream = new MemoryStream(dataNode.gjpc())) {
                            guj parser = new guj(reader.duok(_stream, dataNode.gjpc().Length - 257));
                            fnco = parser.bygf();
                        }
                    }
                }
                catch (Exception) {
                }
            }
        }
        // Nodes are added only after the loop, in the given order. activeChild is stored as
        // passed, so the caller decides which child drives size and pixel operations.
        children.AddRange(nodes);
        this.writeTrailer = writeTrailer;
        this.activeChild = activeChild;
        fnde(new LayerProxy(this));
    }

    static LayerGroup(){
        reservedValue = 40;
    }

    public override mkr GetKind() {
        return mkr.Gif;
    }

    /// <summary>
    /// fnco is the value the private constructor fills from the metadata node and SyncMetadataNode
    /// writes back on save.
    /// </summary>
    public override jzc GetDescriptor() {
        return fnco;
    }

    /// <summary>
    /// Setting null means the next SyncMetadataNode removes any existing marker nodes and adds
    /// none.
    /// </summary>
    public override void SetDescriptor(jzc descriptor) {
        fnco = descriptor;
    }

    public bool GetWriteTrailer() {
        return writeTrailer;
    }

    public void SetWriteTrailer(bool value) {
        writeTrailer = value;
    }

    public bool GetTransparencyEnabled() {
        return header.gcwc();
    }

    public void SetTransparencyEnabled(bool value) {
        header.gcwd(value);
    }

    public byte GetBitDepth() {
        return header.gcwe();
    }

    public void SetBitDepth(byte value) {
        header.gcwf(value);
    }

    /// <summary>
    /// With no active child, the last width written to the header is returned; after ClearChildren,
    /// for example, this is the size from before the clear.
    /// </summary>
    public override int GetWidth() {
        if (activeChild != null) {
            return activeChild.GetWidth();
        }
        else {
            return header.gcvu();
        }
    }

    public override int GetHeight() {
        if (activeChild != null) {
            return activeChild.GetHeight();
        }
        else {
            return header.gcvw();
        }
    }

    /// <summary>
    /// Returns 0 when no child is active.
    /// </summary>
    public override int GetDepth() {
        int depth = 0;
        if (activeChild != null) {
            depth = activeChild.GetDepth();
        }
        return depth;
    }

    /// <summary>
    /// Returns a copy made under the lock, so callers can iterate or change the array without
    /// affecting the group's list.
    /// </summary>
    public Node[] GetChildren() {
        lock (dtft) {
            try {
                dtgj();
                return CopyChildren();
            }
            finally {
                dtgk();
            }
        }
    }

    public Layer GetActiveChild() {
        return activeChild;
    }

    /// <summary>
    /// Null is accepted and clears the active child. A non-null layer must already report this
    /// group through ephh(), otherwise qqm is thrown.
    /// </summary>
    public void SetActiveChild(Layer layer) {
        if (layer != null) {
            if (layer.ephh() == null || layer.ephh() != this) {
                throw new qqm(ep.zui(1044667220));
            }
        }
        activeChild = layer;
    }

    /// <summary>
    /// The header byte read by gcvq, which GetMarginX also returns, is used as an index into the
    /// group palette. It counts only when it is below the palette's bkel count. In every other
    /// case, including having no group palette, gqs.bzjt() is returned.
    /// </summary>
    public override gqs GetCurrentSelection() {
        gqs selection = gqs.bzjt();
        if (ephi() != null) {
            if (header.gcvq() < ephi().bkel()) {
                selection = ephi().avyo(header.gcvq());
            }
        }
        return selection;
    }

    /// <summary>
    /// Stores the palette index of the selection, cast to byte, into the same header byte that
    /// GetMarginX reads. Without a group palette nothing is stored.
    /// </summary>
    public override void SetCurrentSelection(gqs selection) {
        if (ephi() != null) {
            header.gcvr((byte)(ephi().bkep(selection)));
        }
    }

    /// <summary>
    /// Shares its header byte with the current-selection index, so SetMarginX also changes what
    /// GetCurrentSelection returns.
    /// </summary>
    public byte GetMarginX() {
        return header.gcvq();
    }

    public void SetMarginX(byte value) {
        header.gcvr(value);
    }

    public byte GetMarginY() {
        return header.gcvy();
    }

    public void SetMarginY(byte value) {
        header.gcvz(value);
    }

    /// <summary>
    /// Only ogh children are checked, and the loop stops at the first that reports false. An empty
    /// list, or one with no ogh children, yields true.
    /// </summary>
    public sealed override bool AreChildrenValid() {
        Node[] nodes = CopyChildren();
        bool valid = true;
        for (int index = 0; index < nodes.Length; index += 1) {
            if (nodes[index] is ogh) {
                valid = ((ogh)nodes[index]).AreChildrenValid();
                if (valid == false) {
                    break;
                }
            }
        }
        return valid;
    }

    /// <summary>
    /// Reports false when no child is active, instead of falling back to the base.
    /// </summary>
    public override bool IsVisible() {
        if (activeChild == null) {
            return false;
        }
        return activeChild.IsVisible();
    }

    /// <summary>
    /// Requires an active child, since activeChild is dereferenced directly; GetOrigin below has
    /// the same requirement.
    /// </summary>
    public override void SetVisible(bool value) {
        activeChild.SetVisible(value);
    }

    public override gqs GetOrigin() {
        return activeChild.GetOrigin();
    }

    /// <summary>
    /// True whenever GetCurrentSelection returns something other than gqs.bzjt(). That value is
    /// what it yields when there is no palette or the index is out of range.
    /// </summary>
    public override bool HasSelection() {
        bool result = false;
        if (GetCurrentSelection() != gqs.bzjt()) {
            result = true;
        }
        return result;
    }

    public override float GetOpacity() {
        float opacity = 0f;
        if (activeChild != null) {
            opacity = activeChild.GetOpacity();
        }
        else {
            opacity = base.GetOpacity();
        }
        return opacity;
    }

    /// <summary>
    /// The count is taken once, and every GetChildren call locks and makes a fresh copy. The first
    /// Layer reporting a selected child returns true; otherwise the base answer is used.
    /// </summary>
    internal override bool IsAnyChildSelected() {
        Layer layer = null;
        int count = GetChildren().Length;
        for (int index = 0; index < count; index += 1) {
            Layer current = GetChildren()[index] as Layer;
            layer = current;
            if ((layer != null) && layer.IsAnyChildSelected()) {
                return true;
            }
        }
        return base.IsAnyChildSelected();
    }

    /// <summary>
    /// Takes no lock. GetChildren and the rendering and flushing methods call it inside lock(dtft)
    /// for a consistent view, while AreChildrenValid calls it without one.
    /// </summary>
    internal Node[] CopyChildren() {
        return children.ToArray();
    }

    /// <summary>
    /// Passes mode, depth and palette unchanged to each Layer's fndg. Non-Layer nodes are skipped.
    /// </summary>
    public override void RenderChildren(giq mode, int depth, Palette palette) {
        lock (dtft) {
            try {
                dtgj();
                Node[] nodes = CopyChildren();
                for (int index = 0; index < nodes.Length; index += 1) {
                    Layer layer = nodes[index] as Layer;
                    if (layer != null) {
                        layer.fndg(mode, depth, palette);
                    }
                }
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Only ogh children are flushed; other node kinds are skipped.
    /// </summary>
    public sealed override void FlushChildren() {
        lock (dtft) {
            try {
                dtgj();
                Node[] nodes = CopyChildren();
                for (int index = 0; index < nodes.Length; index += 1) {
                    if (nodes[index] is ogh) {
                        ((ogh)nodes[index]).FlushChildren();
                    }
                }
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Unlike ApplyUpdate, this sends the update to every Layer. It then copies the active child's
    /// size into the header, so it needs an active child.
    /// </summary>
    public void NotifyChildren(evx update) {
        lock (dtft) {
            try {
                dtgj();
                cmzs();
                foreach (Node node in children) {
                    if (node is Layer) ((Layer)node).ApplyUpdate(update);
                }
                header.gcvv((ushort)(activeChild.GetWidth()));
                header.gcvx((ushort)(activeChild.GetHeight()));
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Public mutators follow one pattern. Lock dtft, call dtgj, run the worker, and call dtgk in
    /// finally so it runs even when the worker throws.
    /// </summary>
    public void PruneGroups() {
        lock (dtft) {
            try {
                dtgj();
                PruneGroups2();
            }
            finally {
                dtgk();
            }
        }
    }

    public void ClearChildren() {
        lock (dtft) {
            try {
                dtgj();
                ClearChildren2();
            }
            finally {
                dtgk();
            }
        }
    }

    public void InsertChild(int index, Node node) {
        lock (dtft) {
            try {
                dtgj();
                InsertChild2(index, node);
            }
            finally {
                dtgk();
            }
        }
    }

    public void AddChild(Node node) {
        lock (dtft) {
            try {
                dtgj();
                AddChildCore(node);
            }
            finally {
                dtgk();
            }
        }
    }

    public void RemoveChild(Node node) {
        lock (dtft) {
            try {
                dtgj();
                RemoveChildCore(node);
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Only the active child receives the update, and the header then takes that child's new size.
    /// </summary>
    public override void ApplyUpdate(evx update) {
        lock (dtft) {
            try {
                dtgj();
                cmzs();
                activeChild.ApplyUpdate(update);
                header.gcvv((ushort)(activeChild.GetWidth()));
                header.gcvx((ushort)(activeChild.GetHeight()));
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Every Layer gets the effect. The header size still comes from the active child alone.
    /// </summary>
    public override void ApplyEffect(float amount, bool flag, gqs selection) {
        lock (dtft) {
            try {
                dtgj();
                cmzs();
                foreach (Node node in children) {
                    Layer layer = node as Layer;
                    if (layer != null) {
                        layer.ApplyEffect(amount, flag, selection);
                    }
                }
                header.gcvv((ushort)(activeChild.GetWidth()));
                header.gcvx((ushort)(activeChild.GetHeight()));
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Every Layer receives fned with the same flag and selection; the header then follows the
    /// active child's size.
    /// </summary>
    public override void ApplyFlags(bool flag, gqs selection) {
        lock (dtft) {
            try {
                dtgj();
                cmzs();
                foreach (Node node in children) {
                    if (node is Layer) ((Layer)node).fned(flag, selection);
                }
                header.gcvv((ushort)(activeChild.GetWidth()));
                header.gcvx((ushort)(activeChild.GetHeight()));
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Sizes are checked after cmzs but before any layer changes, so a zero or negative size throws
    /// with nothing resized, and dtgk still runs. The header takes the requested size, cast to
    /// ushort.
    /// </summary>
    public override void Resize(int width, int height, sem mode) {
        lock (dtft) {
            try {
                dtgj();
                cmzs();
                if (width <= 0) {
                    throw new ArgumentOutOfRangeException(ep.zui(1044667282), ep.zui(1044667305));
                }
                if (height <= 0) {
                    throw new ArgumentOutOfRangeException(ep.zui(1044667371), ep.zui(1044667366));
                }
                foreach (Node node in children) {
                    Layer layer = node as Layer;
                    if (layer != null) {
                        layer.ephz(width, height, mode);
                    }
                }
                header.gcvv((ushort)width);
                header.gcvx((ushort)height);
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Same flow as the sem overload, but each layer is resized with the pfo options instead.
    /// </summary>
    public override void Resize(int width, int height, pfo options) {
        lock (dtft) {
            try {
                dtgj();
                cmzs();
                if (width <= 0) {
                    throw new ArgumentOutOfRangeException(ep.zui(1044667425), ep.zui(1044667305));
                }
                if (height <= 0) {
                    throw new ArgumentOutOfRangeException(ep.zui(1044667452), ep.zui(1044667366));
                }
                foreach (Node node in children) {
                    Layer layer = node as Layer;
                    if (layer != null) {
                        layer.ephi();
                        layer.ephz(width, height, options);
                    }
                }
                header.gcvv((ushort)width);
                header.gcvx((ushort)height);
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Scales each Layer by the ratio of the requested size to the group's current size, read
    /// before any layer changes, and rounds half up. Example: group 200 by 100, request 300 by 150,
    /// scale 1.5; a layer 75 wide becomes (int)(112.5 + 0.5) = 113.
    /// </summary>
    public void ResizeScaled(int width, int height, sem mode) {
        lock (dtft) {
            try {
                dtgj();
                cmzs();
                double scaleX = (double)width / (double)(GetWidth());
                double scaleY = (double)height / (double)(GetHeight());
                foreach (Node node in children) {
                    Layer layer = node as Layer;
                    if (layer != null) {
                        int newWidth = (int) (scaleX * layer.GetWidth() + 0.5);
                        int newHeight = (int) (scaleY * layer.GetHeight() + 0.5);
                        layer.ephz(newWidth, newHeight, mode);
                    }
                }
                header.gcvv((ushort)width);
                header.gcvx((ushort)height);
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// The area is rejected if byfb() is true or any of its four values is negative, and it must
    /// pass ainl().byfl. Layers are then cropped in order. A failure is wrapped in imu with the
    /// failing Layer's position among Layers only, and layers cropped before it stay cropped.
    /// </summary>
    public override void CropTo(gkr area) {
        lock (dtft) {
            try {
                dtgj();
                cmzs();
                if (area.byfb() || area.byel() < 0 || area.byen() < 0 || area.byep() < 0 || area.byer() < 0) {
                    throw new ArgumentException(ep.zui(1044672902), ep.zui(1044667467));
                }
                if (!ainl().byfl(area)) {
                    throw new ArgumentException(ep.zui(1044667462), ep.zui(1044667529));
                }
                int index = 0;
                foreach (Node node in children) {
                    Layer layer = node as Layer;
                    if (layer != null) {
                        try {
                            layer.CropTo(area);
                        }
                        catch (Exception ex) {
                            throw new imu(ep.zui(1044672952) + index.ToString(), ex);
                        }
                        index += 1;
                    }
                }
                // The header takes area.byep() and area.byer() as its new width and height.
                header.gcvv((ushort)area.byep());
                header.gcvx((ushort)area.byer());
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Converts every palette color to gray with weighted channels and keeps the alpha byte.
    /// Example: 0xFFFF0000 gives 0.2126 × 255 ≈ 54.2, truncated to 54 (0x36), so the result is
    /// 0xFF363636.
    /// </summary>
    public override void ApplyGrayscale() {
        lock (dtft) {
            try {
                dtgj();
                ApplyToPalettes((ref int[] colors, Palette palette) => {
                    for (int index = 0; index < colors.Length; index += 1) {
                        int color = colors[index];
                        byte gray = (byte)(0.2126 * ((color >> 16) & 0xff) + 0.7152 * ((color >> 8) & 0xff) + 0.0722 * (color & 0xff));
                        colors[index] = (color & unchecked((int)0xFF000000)) | (gray << 16) | (gray << 8) | gray;
                    }
                });
            }
            finally {
                dtgk();
            }
        }
    }

    public override void ApplyThreshold(byte threshold) {
        lock (dtft) {
            try {
                dtgj();
                // The lambda captures threshold, so every palette is cut at the same value.
                ApplyToPalettes((ref int[] colors, Palette palette) => ApplyThresholdToColors(colors, threshold));
            }
            finally {
                dtgk();
            }
        }
    }

    public override void ApplyDefaultFilter() {
        lock (dtft) {
            try {
                dtgj();
                // ApplyAutoThreshold works out a separate threshold for each palette it is given.
                ApplyToPalettes(new PaletteTransform(ApplyAutoThreshold));
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Uses the dtgj(true) and dtgk(true) variants. ResetPalettes is handed to the wlm filter
    /// through gawf before day.bdtq runs it over this group's bounds, and the using block disposes
    /// the filter even on failure.
    /// </summary>
    public override void ApplyConvolution(double amount) {
        lock (dtft) {
            try {
                dtgj(true);
                wlm filter = new wlm(this, ainl(), amount);
                using (filter) {
                    filter.gawf(new fqy(ResetPalettes));
                    day.bdtq(this, ainl(), filter);
                }
            }
            finally {
                dtgk(true);
            }
        }
    }

    /// <summary>
    /// A layer with its own palette gets its shifted copy stored back. For layers without one, a
    /// shifted copy is computed each time, but only the first is stored into the group palette. The
    /// group palette is therefore shifted once per call, not once per such layer.
    /// </summary>
    public override void ApplyColorShift(int amount) {
        lock (dtft) {
            try
            {
                dtgj(true);
                cmzs();
                int[] array;
                int index = 0;
                bool groupPaletteSet = false;
                foreach (Node node in children) {
                    Layer layer = node as Layer;
                    if (layer != null) {
                        try {
                            if (layer.ephi() != null)
                                array = layer.ephi().bkem();
                            else
                                array = ephi().bkem();
                            amy.amrb(array, amount);
                            if (layer.ephi() != null)
                                layer.ephj(new pdk(array));
                            else if (!groupPaletteSet)
                            {
                                ephj(new pdk(array));
                                groupPaletteSet = true;
                            }
                        }
                        catch (Exception ex) {
                            // The index counts Layers only, so it identifies the failing layer
                            // among Layers, not its position in children.
                            throw new imu(ep.zui(1044673076) + index.ToString(), ex);
                        }
                        index += 1;
                    }
                }
            }
            finally { dtgk(true); }
        }
    }

    /// <summary>
    /// For each Layer, pixels across the group's full area are read before the palette changes. The
    /// palette colors are then rotated, and each pixel is remapped by index from the old palette to
    /// the new one and written back. The group palette and group pixels are updated only for the
    /// first Layer without its own palette.
    /// </summary>
    public override void ApplyRotation(float amount) {
        lock (dtft) {
            try {
                dtgj(true);
                cmzs();
                int index = 0;
                bool groupPaletteSet = false;
                foreach (Node node in children) {
                    Layer layer = node as Layer;
                    if (layer != null) {
                        try {
                            gkr area = new gkr(0, 0, GetWidth(), GetHeight());
                            int[] pixels = layer.fndt(area);
                            Palette sourcePalette;
                            if (layer.ephi() != null)
                                sourcePalette = layer.ephi();
                            else
                                sourcePalette = ephi();
                            int[] colors = sourcePalette.bkem();
                            amy.amrc(colors, amount);
                            Palette targetPalette = new pdk(colors);
                            if (layer.ephi() != null)
                            {
                                layer.ephj(targetPalette);
                                int[] _array = RemapColors(sourcePalette, targetPalette, pixels);
                                layer.bvxi(area, _array);
                            }
                            else if (!groupPaletteSet)
                            {
                                ephj(targetPalette);
                                int[] _array = RemapColors(sourcePalette, targetPalette, pixels);
                                bvxi(area, _array);
                                groupPaletteSet = true;
                            }
                        }
                        catch (Exception ex) {
                            throw new imu(ep.zui(1044673121) + index.ToString(), ex);
                        }
                        index += 1;
                    }
                }
            }
            finally { dtgk(true); }
        }
    }

    /// <summary>
    /// Same flow as ApplyRotation, but amy.amra scales the red, green and blue channels by the
    /// three factors.
    /// </summary>
    public override void ApplyColorMatrix(float red, float green, float blue) {
        lock (dtft) {
            try {
                dtgj(true);
                cmzs();
                int index = 0;
                bool groupPaletteSet = false;
                foreach (Node node in children) {
                    Layer layer = node as Layer;
                    if (layer != null) {
                        try {
                            gkr area = new gkr(0, 0, GetWidth(), GetHeight());
                            int[] pixels = layer.fndt(area);
                            Palette sourcePalette;
                            if (layer.ephi() != null)
                                sourcePalette = layer.ephi();
                            else
                                sourcePalette = ephi();
                            int[] colors = sourcePalette.bkem();
                            amy.amra(colors, red, green, blue);
                            Palette targetPalette = new pdk(colors);
                            if (layer.ephi() != null)
                            {
                                layer.ephj(targetPalette);
                                int[] _array = RemapColors(sourcePalette, targetPalette, pixels);
                                layer.bvxi(area, _array);
                            }
                            else if (!groupPaletteSet)
                            {
                                ephj(targetPalette);
                                int[] _array = RemapColors(sourcePalette, targetPalette, pixels);
                                bvxi(area, _array);
                                groupPaletteSet = true;
                            }
                        }
                        catch (Exception ex) {
                            throw new imu(ep.zui(1044673180) + index.ToString(), ex);
                        }
                        index += 1;
                    }
                }
            }
            finally { dtgk(true); }
        }
    }

    /// <summary>
    /// Applies the same factor to all three channels.
    /// </summary>
    public override void ApplyColorMatrixUniform(float value) {
        this.ApplyColorMatrix(value, value, value);
    }

    /// <summary>
    /// After every Layer takes the new draw area, an existing group palette is rebuilt from the
    /// active child with the same entry count. If gri.bztm returns null, the old palette is kept.
    /// </summary>
    public override void SetDrawArea(gkr area, wlq options) {
        lock (dtft) {
            try {
                dtgj();
                cmzs();
                foreach (Node node in children) {
                    Layer layer = node as Layer;
                    if (layer != null) {
                        layer.SetDrawArea(area, options);
                    }
                }
                if (ephi() != null) {
                    Palette palette = gri.bztm(GetActiveChild(), ephi().bkel());
                    if (palette != null) {
                        ephj(palette);
                    }
                }
            }
            finally {
                dtgk();
            }
        }
    }

    /// <summary>
    /// Takes no lock of its own: cmzs runs first, then each GetChildren call locks only while
    /// copying. ApplyOffset below follows the same pattern.
    /// </summary>
    public override void ApplyLevels(int low, byte middle, int high) {
        cmzs();
        foreach (Node node in GetChildren()) {
            Layer layer = node as Layer;
            if (layer != null) {
                layer.fnee(low, middle, high);
            }
        }
    }

    public override void ApplyOffset(int offset) {
        cmzs();
        foreach (Node node in GetChildren()) {
            Layer layer = node as Layer;
            if (layer != null) {
                layer.fnef(offset);
            }
        }
    }

    /// <summary>
    /// After each vty, later vty nodes are collected until a Layer or sry is found; those later
    /// ones are then marked for removal and scanning resumes after that node. Other kinds are
    /// passed over without ending the run. Example: [vty, xxz, vty, Layer] removes only index 2.
    /// [Layer, vty, vty] removes nothing, because the scan reaches the end first.
    /// </summary>
    internal void PruneGroups2() {
        cmzs();
        List<int> removals = new List<int>();
        for (int index = 0; index < children.Count; index += 1) {
            if (children[index] is vty) {
                List<int> pending = new List<int>();
                int next = index + 1;
                for (; next < children.Count; next += 1) {
                    Node node = children[next];
                    if (node is vty) {
                        pending.Add(next);
                    }
                    else if ((node is Layer) || (node is sry)) {
                        removals.AddRange(pending);
                        index = next;
                        break;
                    }
                }
                if (next == children.Count) {
                    break;
                }
            }
        }
        // Removal runs from the highest index down, so earlier indices stay valid. Each removed
        // pxs is detached with epig(null).
        for (int position = removals.Count - 1; position >= 0; position -= 1) {
            int removeAt = removals[position];
            pxs owned = children[removeAt] as pxs;
            if (owned != null) {
                owned.epig(null);
            }
            children.RemoveAt(removeAt);
        }
    }

    /// <summary>
    /// Empties the list and clears the active child. Unlike RemoveChildCore, epig(null) is not
    /// called on the removed nodes, and the header keeps its last size.
    /// </summary>
    internal void ClearChildren2() {
        cmzs();
        children.Clear();
        activeChild = null;
    }

    /// <summary>
    /// Null is rejected, and so is a pxs owned by another group. A node already owned by this group
    /// is accepted, so it can appear twice. A bad index makes List.Insert throw before epig runs.
    /// </summary>
    internal void InsertChild2(int index, Node node) {
        cmzs();
        if (node == null) {
            throw new ArgumentNullException(ep.zui(1044667524));
        }
        pxs owned = node as pxs;
        if ((owned != null) && (owned.ephh() != null) && (owned.ephh() != this)) {
            throw new ArgumentOutOfRangeException(ep.zui(1044667539), ep.zui(1044667566));
        }
        children.Insert(index, node);
        if (owned != null) {
            owned.epig(this);
        }
    }

    /// <summary>
    /// Same ownership rules as InsertChild2, but the node is appended at the end.
    /// </summary>
    private void AddChildCore(Node node) {
        cmzs();
        if (node == null) {
            throw new ArgumentNullException(ep.zui(1044667645));
        }
        pxs owned = node as pxs;
        if ((owned != null) && (owned.ephh() != null) && (owned.ephh() != this)) {
            throw new ArgumentOutOfRangeException(ep.zui(1044667656), ep.zui(1044667655));
        }
        children.Add(node);
        if (owned != null) {
            owned.epig(this);
        }
    }

    /// <summary>
    /// A pxs must report this group through ephh(), so an unowned pxs is rejected too. A non-pxs
    /// node that is not in the list is ignored, since List.Remove just returns false. Only the
    /// first occurrence is removed.
    /// </summary>
    private void RemoveChildCore(Node node) {
        cmzs();
        if (node == null) {
            throw new ArgumentNullException(ep.zui(1044667729));
        }
        pxs owned = node as pxs;
        if ((owned != null) && (owned.ephh() != this)) {
            throw new ArgumentOutOfRangeException(ep.zui(1044667756), ep.zui(1044667771));
        }
        children.Remove(node);
        if (owned != null) {
            owned.epig(null);
        }
        // Removing the active child leaves no active child. Members that dereference activeChild
        // then need SetActiveChild before use.
        if (activeChild == node) {
            activeChild = null;
        }
    }

    /// <summary>
    /// Matching nodes are collected first and removed afterwards, because removing while iterating
    /// children would make the foreach throw. A fresh node is then appended only when fnco is set,
    /// so after each save the metadata node sits at the end of the list.
    /// </summary>
    private void SyncMetadataNode() {
        List<Node> stale = new List<Node>();
        byte[] bytes = Encoding.ASCII.GetBytes(ep.zui(1044760420));

        foreach (Node node in children) {
            xxz dataNode = node as xxz;
            if ((dataNode != null) && (dataNode.gjpa() == ep.zui(1044760434)) &&
                (dataNode.gjoy().Length == 3) &&
                (dataNode.gjoy()[0] == bytes[0]) && (dataNode.gjoy()[1] == bytes[1]) && (dataNode.gjoy()[2] == bytes[2]))
            {
                stale.Add(dataNode);
            }
        }
        foreach (Node _node in stale) {
            RemoveChildCore(_node);
        }
        if (fnco != null) {
            String text = fnco.cubb();
            byte[] textBytes = Encoding.UTF8.GetBytes(text);
            xxz metadataNode = new xxz();
            metadataNode.gjpb(ep.zui(1044760434));
            metadataNode.gjoz(bytes);
            metadataNode.gjpd(textBytes);
            AddChildCore(metadataNode);
        }
    }

    /// <summary>
    /// Uses the same weighted gray as ApplyGrayscale, and only values strictly above the threshold
    /// become white. Example with threshold 128: gray 128 becomes 0 and gray 129 becomes 255. Alpha
    /// is kept.
    /// </summary>
    private void ApplyThresholdToColors(int[] colors, byte threshold) {
        for (int index = 0; index < colors.Length; index += 1) {
            int color = colors[index];
            byte value = (byte)(0.2126 * ((color >> 16) & 0xff) + 0.7152 * ((color >> 8) & 0xff) + 0.0722 * ((color) & 0xff));
            if (value > threshold) {
                value = 255;
            }
            else {
                value = 0;
            }
            colors[index] = (color & unchecked((int)0xFF000000)) | (value << 16) | (value << 8) | value;
        }
    }

    /// <summary>
    /// Each Layer's own palette, or else the group palette, is transformed and stored back as a new
    /// pdk. With a null transform the colors are just re-wrapped. Every Layer without its own
    /// palette transforms the group palette again, starting from what the previous such layer
    /// stored. Failures are wrapped in imu with the Layer-only index.
    /// </summary>
    private void ApplyToPalettes(PaletteTransform transform) {
        cmzs();
        int index = 0;
        foreach (Node node in children) {
            Layer layer = node as Layer;
            if (layer != null) {
                try {
                    int[] array;
                    Palette palette;
                    if (layer.ephi() != null) {
                        array = layer.ephi().bkem();
                        palette = layer.ephi();
                    }
                    else {
                        array = ephi().bkem();
                        palette = ephi();
                    }
                    if (transform != null) {
                        transform(ref array, palette);
                    }
                    if (layer.ephi() != null) {
                        layer.ephj(new pdk(array));
                    }
                    else {
                        ephj(new pdk(array));
                    }
                }
                catch (Exception ex) {
                    throw new imu(ep.zui(1044672978) + index.ToString(), ex);
                }
                index += 1;
            }
        }
    }

    /// <summary>
    /// Kinds pxv and pxu count as placeholders here; any other kind is left to the base.
    /// </summary>
    protected override bool IsPlaceholderKind(pxs.pxt kind) {
        if ((kind == pxs.pxt.pxv) | (kind == pxs.pxt.pxu)) {
            return true;
        }
        return base.IsPlaceholderKind(kind);
    }

    /// <summary>
    /// Order: header, then the group palette if any, then SyncMetadataNode, then every child
    /// through aslf(), then the optional trailer byte and bwdv. SyncMetadataNode changes children,
    /// so saving also moves the metadata node to the end. The inner finally hands the stream to
    /// fpvf before the outer finally disposes it.
    /// </summary>
    protected override void SaveTo(Stream stream) {
        cmzs();
        corz();

        ogw pdfStreamV = new ogw(stream);
        try {
            try {
                header.gcwk(pdfStreamV);
                if (ephi() != null)
                {
                    sei.fcil(pdfStreamV, ephi());
                }
                SyncMetadataNode();
                foreach (Node _node in children) {
                    _node.aisz(pdfStreamV.aslf());
                }
                if (writeTrailer) {
                    pdfStreamV.dtih(59);
                }
                pdfStreamV.bwdv(pdfStreamV.aizf());
            }
            finally {
                ((uns)uns.fpvb()).fpvf(pdfStreamV);
            }
        }
        finally {
            ((IDisposable)pdfStreamV).Dispose();
        }
    }

    /// <summary>
    /// Pixel writes go to the active child. Without one, qqm is thrown.
    /// </summary>
    protected override void SetPixels(gkr area, int[] pixels) {
        if (activeChild != null) {
            activeChild.bvxi(area, pixels);
        }
        else {
            throw new qqm(ep.zui(1044667809));
        }
    }

    /// <summary>
    /// A non-null palette must have exactly 2, 4, 8, 16, 32, 64, 128 or 256 entries; for example 24
    /// or 1 is rejected. A null palette is allowed through to the base check.
    /// </summary>
    protected override void ValidatePaletteSize(Palette oldPalette, Palette newPalette) {
        if ((newPalette != null) && newPalette.bkel() != 2 && newPalette.bkel() != 4 && newPalette.bkel() != 8 && newPalette.bkel() != 16 && newPalette.bkel() != 32 && newPalette.bkel() != 64 && newPalette.bkel() != 128 && newPalette.bkel() != 256) {
            throw new qqm(ep.zui(1044667915));
        }
        base.ValidatePaletteSize(oldPalette, newPalette);
    }

    /// <summary>
    /// The header is given the new palette before the base handling runs.
    /// </summary>
    protected override void SetPalette(Palette oldPalette, Palette newPalette) {
        header.gcwj(newPalette);
        base.SetPalette(oldPalette, newPalette);
    }

    /// <summary>
    /// Disposable children are disposed and the list emptied under the lock. activeChild is cleared
    /// after the lock is released, and base disposal runs last.
    /// </summary>
    protected override void DisposeChildren() {
        lock (dtft) {
            try {
                dtgj();
                foreach (Node node in children) {
                    IDisposable disposable = node as IDisposable;
                    if (disposable != null) disposable.Dispose();
                }
                children.Clear();
            }
            finally {
                dtgk();
            }
        }
        activeChild = null;
        base.DisposeChildren();
    }

    /// <summary>
    /// Internal entry point to the private constructor for callers that already hold a header and
    /// node array.
    /// </summary>
    internal static LayerGroup Create(wuf header, Node[] nodes, Palette palette, bool writeTrailer, Layer activeChild) {
        return new LayerGroup(header, nodes, palette, writeTrailer, activeChild);
    }

    /// <summary>
    /// Host changes are ignored by this override.
    /// </summary>
    internal override void OnHostChanged(object host) {
    }

    /// <summary>
    /// First pass: each pixel is turned into its index in the source palette through edb, cast to
    /// byte. Second pass: each index is replaced by the target palette's color at that same index.
    /// Example: a pixel matching source entry 5 becomes target entry 5.
    /// </summary>
    private int[] RemapColors(Palette sourcePalette, Palette targetPalette, int[] pixels) {
        byte[] indices = new byte[pixels.Length];
        int[] result = new int[pixels.Length];
        int item = -1;
        edb mapper = new edb(sourcePalette);
        foreach (int pixel in pixels) {
            item++;
            byte colorIndex = (byte)mapper.bkep(pixel);
            indices[item] = colorIndex;
        }
        for (int i = 0; i < pixels.Length; i++) {
            result[i] = targetPalette.bkem()[indices[i]];
        }
        return result;
    }

    /// <summary>
    /// The threshold is computed from this palette's colors alone, wrapped as a one-element jagged
    /// array.
    /// </summary>
    private void ApplyAutoThreshold(ref int[] colors, Palette palette) {
        byte threshold = amy.amrd(new int[][] {colors});
        ApplyThresholdToColors(colors, threshold);
    }

    /// <summary>
    /// Passed to the convolution filter as its callback; it resets every palette through
    /// ApplyToPalettes.
    /// </summary>
    private void ResetPalettes() {
        ApplyToPalettes(new PaletteTransform(ResetPalette));
    }

    /// <summary>
    /// With a palette present, the group is re-rendered with the jpx.csir() palette, and that
    /// palette's colors are returned through ref for ApplyToPalettes to store. With a null palette
    /// the colors are left as they came.
    /// </summary>
    private void ResetPalette(ref int[] colors, Palette palette) {
        if (palette != null) {
            palette = jpx.csir();
            fndg(default(giq), GetDepth(), palette);
            colors = palette.bkem();
        }
    }

    /// <summary>
    /// Forwards to owner.activeChild, read again on each call, so SetActiveChild takes effect at
    /// once. Only RenderRegion checks for a missing active child, throwing qqm; the other members
    /// dereference it directly.
    /// </summary>
    private sealed class LayerProxy : btz, bbe {
        private LayerGroup owner;

        public LayerProxy(LayerGroup owner) {
            this.owner = owner;
        }

        public bool GetIsReadOnly() {
            return owner.activeChild.GetIsReadOnly();
        }

        public ohx GetBackground() {
            return owner.activeChild.GetBackground();
        }

        public void RenderRegion(gkr area, kcv target) {
            if (owner.activeChild == null) {
                throw new qqm(ep.zui(1044667027));
            }
            owner.activeChild.RenderRegion(area, target);
        }

        public void ApplyStyle(gkr area, ohx background, tjm style) {
            owner.activeChild.ApplyStyle(area, background, style);
        }
    }
}
