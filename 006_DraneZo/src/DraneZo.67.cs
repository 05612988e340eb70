/// <summary>
/// Binds an iio element to script: ElementName and ElementNamespace give the names the binding is
/// found under, and RegisterProperties gives the table of script-visible properties with their
/// getters and setters.
/// </summary>
internal sealed class AreaElementBinding : ElementBinding<iio> {
    public AreaElementBinding(BindingContext context) : base(context) {
    }
    public override string ElementName {
        get {
            return StringTable.zlf(-880877845);
        }
    }
    public override string ElementNamespace {
        get {
            return StringTable.zlf(-880878109);
        }
    }
    /// <summary>
    /// Each cxuh call pairs a StringTable name with MemberKind.Property, a getter and a setter. The
    /// access-key setter and the coords getter are inline lambdas, but they do the same as the
    /// named methods below: getters wrap the element value with cxub, and setters convert
    /// value.apuz() with Convert.ChangeType.
    /// </summary>
    protected override void RegisterProperties(AttributeRegistry<iio>.Builder builder) {
        // Convert.ChangeType to string turns an IConvertible such as the integer 5 into "5", and a
        // null result stays null for a string target.
        builder.cxuh(StringTable.zlf(-880878115), MemberKind.Property, new System.Func<iio, ScriptValue2>(GetAccessKey), new System.Action<iio, ScriptValue2>((iio element, ScriptValue2 value) => {
            element.AccessKey = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
            return;
        } ));
        builder.cxuh(StringTable.zlf(-881120540), MemberKind.Property, new System.Func<iio, ScriptValue2>(GetAlt), new System.Action<iio, ScriptValue2>(SetAlt));
        // The coords getter and the SetCoords setter work as a pair like the other string
        // properties, so script reads back the string it stored.
        builder.cxuh(StringTable.zlf(-880878163), MemberKind.Property, new System.Func<iio, ScriptValue2>((iio element) => {
            return cxub(element.Coords);
        } ), new System.Action<iio, ScriptValue2>(SetCoords));
        builder.cxuh(StringTable.zlf(-881073038), MemberKind.Property, new System.Func<iio, ScriptValue2>(GetHref), new System.Action<iio, ScriptValue2>(SetHref));
        builder.cxuh(StringTable.zlf(-880877839), MemberKind.Property, new System.Func<iio, ScriptValue2>(GetNoHref), new System.Action<iio, ScriptValue2>(SetNoHref));
        builder.cxuh(StringTable.zlf(-881150548), MemberKind.Property, new System.Func<iio, ScriptValue2>(GetShape), new System.Action<iio, ScriptValue2>(SetShape));
        builder.cxuh(StringTable.zlf(-880878179), MemberKind.Property, new System.Func<iio, ScriptValue2>(GetTabIndex), new System.Action<iio, ScriptValue2>(SetTabIndex));
        builder.cxuh(StringTable.zlf(-880878384), MemberKind.Property, new System.Func<iio, ScriptValue2>(GetTarget), new System.Action<iio, ScriptValue2>(SetTarget));
    }
    private ScriptValue2 GetAccessKey(iio element) {
        return cxub(element.AccessKey);
    }
    private ScriptValue2 GetAlt(iio element) {
        return cxub(element.Alt);
    }
    private void SetAlt(iio element, ScriptValue2 value) {
        element.Alt = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }
    private void SetCoords(iio element, ScriptValue2 value) {
        element.Coords = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }
    private ScriptValue2 GetHref(iio element) {
        return cxub(element.Href);
    }
    private void SetHref(iio element, ScriptValue2 value) {
        element.Href = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }
    private ScriptValue2 GetNoHref(iio element) {
        // The bool is boxed to object before cxub, as TabIndex is below, so the getter gets the
        // same object-typed path as the string properties.
        return cxub((object)element.NoHref);
    }
    /// <summary>
    /// Convert.ChangeType to bool accepts "True" or "false" strings and numbers (0 becomes false, 2
    /// becomes true). A null or a string such as "1" throws, so a bad script value never reaches
    /// NoHref.
    /// </summary>
    private void SetNoHref(iio element, ScriptValue2 value) {
        element.NoHref = (bool)System.Convert.ChangeType(value.apuz(), typeof(bool));
    }
    private ScriptValue2 GetShape(iio element) {
        return cxub(element.Shape);
    }
    private void SetShape(iio element, ScriptValue2 value) {
        element.Shape = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }
    private ScriptValue2 GetTabIndex(iio element) {
        return cxub((object)element.TabIndex);
    }
    /// <summary>
    /// Convert.ChangeType to int accepts "12" and rounds doubles to even, so 2.5 stores 2 and 3.5
    /// stores 4. A non-numeric string throws FormatException, and a null throws
    /// InvalidCastException.
    /// </summary>
    private void SetTabIndex(iio element, ScriptValue2 value) {
        element.TabIndex = (int)System.Convert.ChangeType(value.apuz(), typeof(int));
    }
    private ScriptValue2 GetTarget(iio element) {
        return cxub(element.Target);
    }
    private void SetTarget(iio element, ScriptValue2 value) {
        element.Target = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }
}
/// <summary>
/// Copies the byte at every third position of the whole source array, starting at source[0], into
/// destination starting at destination[0]. For example, a 9-byte source writes 3 bytes from
/// positions 0, 3 and 6, and a 10-byte source writes 4, the last from position 9. destination must
/// hold at least that many bytes, or the write throws IndexOutOfRangeException.
/// </summary>
internal sealed class FirstChannelConverter : PixelConverterBase {
    public FirstChannelConverter() {
    }
    protected override void ConvertPixels(byte[] source, int sourceOffset, int x, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        int target = 0;
        for (int index = 0; index < source.Length; index += 3) {
            destination[target++] = source[index];
        }
    }
}
internal sealed class PackedIndexConverter : PaletteDitherConverter {
    public PackedIndexConverter() {
    }
    /// <summary>
    /// Packs slotsPerByte source entries into each destination byte. Each source byte is mapped
    /// through the dand table, shifted right by shiftStep times its slot and ORed into the bfqm
    /// field. When all slots are filled, the byte is written and bfqm is reset.
    /// </summary>
    protected override void ConvertPixels(byte[] source, int sourceOffset, int x, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        int slot, row, slotsPerByte, destIndex, column, srcIndex;
        // Worked values for esqj = 8, esqc = 4, x = 0, width = 5: bitWidth 40, lastByte 39/8 = 4,
        // firstByte 0, byteCount 5, slotsPerByte 2, groupBits 16, shiftStep 4, startSlot 0.
        int bitWidth = width * esqj;
        int lastByte = (x + bitWidth - 1) / 8;
        int firstByte = x / 8;
        int byteCount = lastByte - firstByte + 1;
        slotsPerByte = esqj / esqc;
        int groupBits = slotsPerByte * 8;
        int shiftStep = 8 / slotsPerByte;
        // startSlot lets a strip that begins inside a packed byte continue at the right slot. With
        // the values above and x = 8, 8 % 16 / 8 gives slot 1, so the first entry goes into the
        // second half of the output byte.
        int startSlot = x % groupBits / 8;
        // lineLastByte is the last byte index of a full line, using espx.ehnp() in place of x +
        // width. reachesLineEnd is true only when this strip ends on that same byte.
        int lineLastByte = (espx.ehnp() * esqj - 1) / 8;
        bool reachesLineEnd = lastByte == lineLastByte;
        for (row = 0; row < height; row++) {
            // Each row starts esqg bytes further into source and destinationStride bytes further
            // into destination, offset by sourceOffset and destinationOffset.
            srcIndex = sourceOffset + esqg * row;
            destIndex = row * destinationStride + destinationOffset;
            slot = startSlot;
            for (column = 0; column < byteCount; column++) {
                byte value = source[srcIndex++];
                // In the example, slot 0 shifts by 0 and slot 1 shifts by 4, so two consecutive
                // entries land in different bit positions of the same output byte.
                byte shifted = (byte)(dand[(int)value] >> shiftStep * slot);
                bfqm |= shifted;
                slot++;
                if (slot == slotsPerByte) {
                    slot = 0;
                    destination[destIndex++] = bfqm;
                    bfqm = 0;
                }
            }
            // With byteCount 5 and two slots per byte, a row ends at slot 1 with a half-filled
            // byte. It is written only when the strip reaches the line end. Otherwise the bits
            // stay in the bfqm field and are ORed together with the next entries accumulated,
            // including on a later call.
            if (reachesLineEnd && slot > 0) {
                destination[destIndex] = bfqm;
                bfqm = 0;
            }
        }
    }
}
internal sealed partial class GifImage : LayerBase {
    /// <summary>
    /// Uses no sort flag, a zero colour resolution, background index and aspect ratio, and writes
    /// the trailer.
    /// </summary>
    public GifImage(wlz frame, ActionOwner palette) : this(frame, palette, false, (byte)0, (byte)0, (byte)0, true) {
    }
    /// <summary>
    /// Passing no palette sends the main constructor into its frame-palette or default-palette
    /// branch.
    /// </summary>
    public GifImage(wlz frame) : this(frame, (ActionOwner)null) {
    }
    /// <summary>
    /// Builds a one-frame image around frame, which must not already have an owner (ebxv()). There
    /// are three palette cases. An explicit palette goes into the header flags with its size and
    /// the given sort and resolution. With no palette on either side, the default fcn.bkog() table
    /// becomes the global palette. If only the frame has a table, the flags declare no global table
    /// and palette stays null.
    /// </summary>
    public GifImage(wlz frame, ActionOwner palette, bool isPaletteSorted, byte colorResolution, byte backgroundColorIndex, byte aspectRatio, bool hasTrailer) {
        bfqp = new System.Collections.Generic.List<lkl>();
        if (frame == null) {
            throw new System.ArgumentNullException(StringTable.zlf(-881627124));
        }
        if (frame.ebxv() != null) {
            throw new System.ArgumentException(StringTable.zlf(-881627111), StringTable.zlf(-881626976));
        }
        ActionOwner framePalette = frame.ebxw();
        int paletteSize = 0;
        byte flags;
        if (palette != null) {
            // paletteSize is assigned inside the call so the size check below compares against the
            // explicit palette's entry count.
            flags = jib.cjzw(paletteSize = palette.efli(), true, isPaletteSorted, colorResolution);
        } else if (framePalette == null) {
            framePalette = fcn.bkog();
            int size = framePalette.efli();
            flags = jib.cjzw(size, true, false, 0);
            paletteSize = size;
            palette = framePalette;
        } else {
            flags = jib.cjzw(0, false, false, 0);
        }
        jib header = new jib((ushort)frame.Width, (ushort)frame.Height, flags, backgroundColorIndex, aspectRatio);
        // The size that the header reports through cjzu must equal the palette's efli count. With
        // no global table, paletteSize stays 0 and the check is skipped.
        if (header.cjzu() != paletteSize && paletteSize > 0) {
            throw new lcq(StringTable.zlf(-881591872));
        }
        bfqo = header;
        // The frame becomes the only block and the active frame. ebys(this) makes this image its
        // owner, which later Add, Insert and Remove calls check.
        bfqp.Add((lkl)frame);
        frame.ebys(this);
        bfqq = frame;
        bfqr = hasTrailer;
        // Stores the chosen global palette. In the branch where only the frame has a table, this
        // is null.
        ebxx(palette);
        // The accessor reads bfqq on every call instead of holding the frame, so changing Parent
        // later redirects it.
        bfni(new GifImage.ActiveFrameAccessor(this));
    }
    /// <summary>
    /// Loading constructor, reached through Create, that takes already parsed blocks as they are.
    /// Every DataSource block gets this image as its owner. Extension blocks that match a fixed
    /// application name and code are parsed into the bfmh metadata.
    /// </summary>
    private GifImage(jib header, lkl[] blocks, ActionOwner palette, bool hasTrailer, wlz activeFrame) : base(palette) {
        bfqp = new System.Collections.Generic.List<lkl>();
        bfqo = header;
        {
            ejz extension;
            byte[] authCode;
            int index = 0;
            for (; index < blocks.Length; index++) {
                lkl block = blocks[index];
                byte[] expectedCode;
                DataSource source = (object)block as DataSource;
                if (source != null) {
                    source.ebys(this);
                }
                extension = (object)block as ejz;
                if (extension != null) {
                    try {
                        authCode = extension.bfsy();
                        expectedCode = System.Text.Encoding.ASCII.GetBytes(StringTable.zlf(-881592575));
                        // A match needs bfta() to equal one StringTable entry and bfsy() to be
                        // exactly 3 bytes equal to the first three ASCII bytes of another entry.
                        if (extension.bfta() == StringTable.zlf(-881592549) && authCode != null && authCode.Length == 3 && authCode[0] == expectedCode[0] && authCode[1] == expectedCode[1] && authCode[2] == expectedCode[2]) {
                            System.IO.MemoryStream stream;
                            uhm reader = new uhm(System.Text.Encoding.UTF8);
                            stream = new System.IO.MemoryStream(extension.bftc());
                            try {
                                // The reader gets the block data length minus 257 as its second
                                // argument. The stream is disposed in finally whether parsing
                                // succeeds or not.
                                bxq packet = new bxq(reader.ewsg(stream, extension.bftc().Length - 257));
                                bfmh = packet.bfsu();
                            } finally {
                                ((System.IDisposable)stream).Dispose();
                            }
                        }
                    } catch (System.Exception) {
                    }
                }
            }
        }
        // All blocks, including the matched extensions, are kept in their original order after the
        // scan.
        bfqp.AddRange((System.Collections.Generic.IEnumerable<lkl>)blocks);
        bfqr = hasTrailer;
        bfqq = activeFrame;
        bfni(new GifImage.ActiveFrameAccessor(this));
    }
    static GifImage() {
        bfqn = 40;
    }
    public override ImageFileFormat Format {
        get {
            return ImageFileFormat.Gif;
        }
    }
    public override kyu Metadata {
        get {
            return bfmh;
        }
        set {
            bfmh = value;
        }
    }
    /// <summary>
    /// Decides whether WriteData ends the stream with byte 59 (';', the GIF trailer).
    /// </summary>
    public bool TrailingSemicolon {
        get {
            return bfqr;
        }
        set {
            bfqr = value;
        }
    }
    public bool HasLocalColorTable {
        get {
            return bfqo.cjzq();
        }
        set {
            bfqo.cjzr(value);
        }
    }
    public byte ImageFlags {
        get {
            return bfqo.cjzs();
        }
        set {
            bfqo.cjzt(value);
        }
    }
    /// <summary>
    /// Width and Height come from the active frame when there is one. After Clear or removal of the
    /// active frame, they fall back to the header's stored values.
    /// </summary>
    public override int Width {
        get {
            if (bfqq != null) {
                return bfqq.Width;
            }
            return bfqo.cjzi();
        }
    }
    public override int Height {
        get {
            if (bfqq != null) {
                return bfqq.Height;
            }
            return bfqo.cjzk();
        }
    }
    /// <summary>
    /// Depth is 0 when there is no active frame.
    /// </summary>
    public override int Depth {
        get {
            int depth = 0;
            if (bfqq != null) {
                depth = bfqq.Depth;
            }
            return depth;
        }
    }
    /// <summary>
    /// Returns a copy taken under the lock between dnxw and dnxx. Editing the array does not change
    /// the image, and later changes to the image do not show in it.
    /// </summary>
    public lkl[] Children() {
        lock (dnxj) {
            try {
                dnxw();
                return ChildArray();
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// The active frame. The setter accepts null. Otherwise it accepts only a wlz whose ebxv() is
    /// this very instance, so a frame must be added first through AddChild or InsertChild.
    /// </summary>
    public wlz Parent {
        get {
            return bfqq;
        }
        set {
            if (value != null) {
                if (value.ebxv() == null || (object)value.ebxv() != (object)this) {
                    throw new lcq(StringTable.zlf(-881626947));
                }
            }
            bfqq = value;
        }
    }
    /// <summary>
    /// Returns the global table entry at PaletteIndex. It returns Matrix2.cvil() when there is no
    /// global table or the index is past its end; for example, index 5 with a 4-entry table gives
    /// cvil.
    /// </summary>
    public override Matrix2 Palette {
        get {
            Matrix2 color = Matrix2.cvil();
            if (ebxw() != null && bfqo.cjze() < ebxw().efli()) {
                color = ebxw().aogp(bfqo.cjze());
            }
            return color;
        }
        set {
            if (ebxw() != null) {
                // Stores the colour's table index as found by efll, truncated to a byte. The
                // setter does nothing without a global table.
                bfqo.cjzf((byte)ebxw().efll(value));
            }
        }
    }
    public byte PaletteIndex {
        get {
            return bfqo.cjze();
        }
        set {
            bfqo.cjzf(value);
        }
    }
    public byte Transparency {
        get {
            return bfqo.cjzm();
        }
        set {
            bfqo.cjzn(value);
        }
    }
    /// <summary>
    /// True when there are no osu blocks. Otherwise it is the IsValid of the first osu block that
    /// fails, or true if none fails.
    /// </summary>
    public sealed override bool IsValid {
        get {
            lkl[] blocks = ChildArray();
            bool valid = true;
            for (int index = 0; index < blocks.Length; index++) {
                if ((object)blocks[index] is osu) {
                    valid = ((object)blocks[index] as osu).IsValid;
                    if (!valid) {
                        break;
                    }
                }
            }
            return valid;
        }
    }
    /// <summary>
    /// IsVisible and Bounds forward to the active frame, so they need Parent to be set; a null bfqq
    /// throws NullReferenceException.
    /// </summary>
    public override bool IsVisible {
        get {
            return bfqq.IsVisible;
        }
        set {
            bfqq.IsVisible = value;
        }
    }
    public override Matrix2 Bounds {
        get {
            return bfqq.Bounds;
        }
    }
    /// <summary>
    /// False whenever Palette returns the cvil value, which covers no global table and an
    /// out-of-range PaletteIndex.
    /// </summary>
    public override bool HasPalette {
        get {
            return Palette != Matrix2.cvil();
        }
    }
    public override float Opacity {
        get {
            if (bfqq != null) {
                return bfqq.Opacity;
            }
            return base.Opacity;
        }
    }
    /// <summary>
    /// Returns true at the first wlz child whose ContainsImage is true, and otherwise defers to the
    /// base. Each Children() call takes a fresh locked snapshot.
    /// </summary>
    internal override bool ContainsImage {
        get {
            for (int count = Children().Length, index = 0; index < count; index++) {
                wlz frame = (object)Children()[index] as wlz;
                if (frame != null && frame.ContainsImage) {
                    return true;
                }
            }
            return base.ContainsImage;
        }
    }
    /// <summary>
    /// Copies the list without taking the lock. The locked public methods call it while already
    /// holding dnxj.
    /// </summary>
    internal lkl[] ChildArray() {
        return bfqp.ToArray();
    }
    /// <summary>
    /// Paints each wlz block in list order with the same parameters, so later frames draw over
    /// earlier ones. Other block kinds are skipped.
    /// </summary>
    public override void Paint(DrawParameters parameters, int depth, ActionOwner palette) {
        lock (dnxj) {
            try {
                dnxw();
                foreach (lkl block in ChildArray()) {
                    wlz frame = (object)block as wlz;
                    if (frame != null) {
                        frame.bfno(parameters, depth, palette);
                    }
                }
                return;
            } finally {
                dnxx();
            }
        }
    }
    public sealed override void Flush() {
        lock (dnxj) {
            try {
                dnxw();
                lkl[] blocks = ChildArray();
                for (int index = 0; index < blocks.Length; index++) {
                    if ((object)blocks[index] is osu) {
                        ((object)blocks[index] as osu).Flush();
                    }
                }
                return;
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// Saves every wlz block, unlike Save, which saves only the active frame. The header dimensions
    /// are then taken from the active frame, so one must be set. Widths are cast to ushort, so
    /// 70000 would store 4464.
    /// </summary>
    public void Save2(Brush brush) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                foreach (lkl block in bfqp) {
                    if ((object)block is wlz) {
                        ((object)block as wlz).Save(brush);
                    }
                }
                bfqo.cjzj((ushort)bfqq.Width);
                bfqo.cjzl((ushort)bfqq.Height);
                return;
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// This method and the next four public ones only wrap the internal method in the lock and the
    /// dnxw/dnxx pair. The internal versions take no lock themselves.
    /// </summary>
    public void RemoveSpacers() {
        lock (dnxj) {
            try {
                dnxw();
                RemoveEmptyFrames();
                return;
            } finally {
                dnxx();
            }
        }
    }
    public void ClearChildren() {
        lock (dnxj) {
            try {
                dnxw();
                Clear();
                return;
            } finally {
                dnxx();
            }
        }
    }
    public void InsertChild(int index, lkl block) {
        lock (dnxj) {
            try {
                dnxw();
                InsertAt(index, block);
                return;
            } finally {
                dnxx();
            }
        }
    }
    public void AddChild(lkl block) {
        lock (dnxj) {
            try {
                dnxw();
                AddInternal(block);
                return;
            } finally {
                dnxx();
            }
        }
    }
    public void RemoveChild(lkl block) {
        lock (dnxj) {
            try {
                dnxw();
                RemoveInternal(block);
                return;
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// Only the active frame is saved. Other wlz blocks are left as they are, and the header then
    /// takes the active frame's size.
    /// </summary>
    public override void Save(Brush brush) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                bfqq.Save(brush);
                bfqo.cjzj((ushort)bfqq.Width);
                bfqo.cjzl((ushort)bfqq.Height);
                return;
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// Adjusts every wlz block with the same arguments, then copies the active frame's size into
    /// the header.
    /// </summary>
    public override void Adjust(float amount, bool flag, Matrix2 color) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                foreach (lkl block in bfqp) {
                    if ((object)block is wlz) {
                        ((object)block as wlz).Adjust(amount, flag, color);
                    }
                }
                bfqo.cjzj((ushort)bfqq.Width);
                bfqo.cjzl((ushort)bfqq.Height);
                return;
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// Both dimensions are validated before any frame is touched, so a bad size leaves all frames
    /// unchanged, and dnxx still runs in finally. Every frame is resized to the same absolute size,
    /// which also becomes the header size.
    /// </summary>
    public override void Resize(int width, int height, gtb mode) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                if (width <= 0) {
                    throw new System.ArgumentOutOfRangeException(StringTable.zlf(-881626777), StringTable.zlf(-881626768));
                }
                if (height <= 0) {
                    throw new System.ArgumentOutOfRangeException(StringTable.zlf(-881626818), StringTable.zlf(-881626869));
                }
                foreach (lkl block in bfqp) {
                    wlz frame = (object)block as wlz;
                    if (frame != null) {
                        frame.ebyk(width, height, mode);
                    }
                }
                bfqo.cjzj((ushort)width);
                bfqo.cjzl((ushort)height);
                return;
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// Works the same as the gtb overload but passes iud settings to each frame.
    /// </summary>
    public override void Resize(int width, int height, iud settings) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                if (width <= 0) {
                    throw new System.ArgumentOutOfRangeException(StringTable.zlf(-881626680), StringTable.zlf(-881626768));
                }
                if (height <= 0) {
                    throw new System.ArgumentOutOfRangeException(StringTable.zlf(-881626683), StringTable.zlf(-881626869));
                }
                foreach (lkl block in bfqp) {
                    wlz frame = (object)block as wlz;
                    if (frame != null) {
                        frame.ebxw();
                        frame.ebyk(width, height, settings);
                    }
                }
                bfqo.cjzj((ushort)width);
                bfqo.cjzl((ushort)height);
                return;
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// Scales each frame in proportion to the image. For example, with Width 100 and a target width
    /// of 50, scaleX is 0.5, so a frame 33 wide becomes (int)(16.5 + 0.5) = 17. The scale is
    /// computed before the loop because Width reads the active frame, which the loop itself
    /// resizes.
    /// </summary>
    public void Resize2(int width, int height, gtb mode) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                wlz frame;
                double scaleX = (double)width / (double)Width;
                double scaleY = (double)height / (double)Height;
                int frameWidth, frameHeight;
                foreach (lkl block in bfqp) {
                    frame = (object)block as wlz;
                    if (frame != null) {
                        frameWidth = (int)(scaleX * frame.Width + 0.5);
                        frameHeight = (int)(scaleY * frame.Height + 0.5);
                        frame.ebyk(frameWidth, frameHeight, mode);
                    }
                }
                bfqo.cjzj((ushort)width);
                bfqo.cjzl((ushort)height);
                return;
            } finally {
                dnxx();
            }
        }
    }
    public override void Crop(ImageRegion region) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                // The region is rejected when ehnt() is true or any of its four components is
                // negative. It is then rejected if anow().ehod(region) is false, all before any
                // frame changes.
                if (region.ehnt() || region.ehnd() < 0 || region.ehnf() < 0 || region.ehnh() < 0 || region.ehnj() < 0) {
                    throw new System.ArgumentException(StringTable.zlf(-881627760), StringTable.zlf(-881626658));
                }
                if (!anow().ehod(region)) {
                    throw new System.ArgumentException(StringTable.zlf(-881626709), StringTable.zlf(-881626736));
                }
                int frameIndex = 0;
                wlz frame;
                foreach (lkl block in bfqp) {
                    frame = (object)block as wlz;
                    if (frame != null) {
                        try {
                            frame.Crop(region);
                        } catch (System.Exception exception) {
                            // A failure is wrapped in vim with the count of wlz blocks already
                            // cropped; for example, a failure on the third frame reports 2. Frames
                            // cropped before the failure stay cropped.
                            throw new vim(string.Concat((object)StringTable.zlf(-881627530), (object)frameIndex), exception);
                        }
                        frameIndex++;
                    }
                }
                // The header takes its new size from the region's ehnh and ehnj values.
                bfqo.cjzj((ushort)region.ehnh());
                bfqo.cjzl((ushort)region.ehnj());
                return;
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// The grayscale, threshold and auto-threshold filters rewrite palette colours through
    /// ApplyFilter, not pixel data.
    /// </summary>
    public override void ApplyGrayscaleFilter() {
        lock (dnxj) {
            try {
                dnxw();
                ApplyFilter(new GifImage.PixelFilter(ApplyGrayscale));
                return;
            } finally {
                dnxx();
            }
        }
    }
    public override void ApplyThresholdFilter(byte threshold) {
        lock (dnxj) {
            try {
                dnxw();
                // The lambda ignores the palette argument and captures threshold for
                // ApplyThreshold.
                ApplyFilter(new GifImage.PixelFilter((ref int[] pixels, ActionOwner palette) => ApplyThreshold(pixels, threshold)));
                return;
            } finally {
                dnxx();
            }
        }
    }
    public override void ApplyGrayscaleFilterDefault() {
        lock (dnxj) {
            try {
                dnxw();
                ApplyFilter(new GifImage.PixelFilter(ApplyAutoThreshold));
                return;
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// Passes this and the boxed scale as a two-element array to yth, with ndo.deou() and an empty
    /// string. NotifyChanged below has the same shape.
    /// </summary>
    public override void NotifyScale(double scale) {
        object[] arguments = new object[2];
        arguments[0] = this;
        arguments[1] = (object)scale;
        ndo.deot().yth(ndo.deou(), "", arguments);
    }
    /// <summary>
    /// For each wlz block, inb.cfpn changes a copy of the frame's own table, or of the global
    /// table, and the result replaces that table as a new wfr. The global table is replaced only
    /// for the first frame without its own table, so frames that share it change it once. A failure
    /// is wrapped in vim with the frame index.
    /// </summary>
    public override void SetPaletteIndex(int value) {
        lock (dnxj) {
            try {
                dnxw(true);
                cslk();
                wlz frame;
                int[] colors;
                int frameIndex = 0;
                bool globalUpdated = false;
                foreach (lkl block in bfqp) {
                    frame = (object)block as wlz;
                    if (frame != null) {
                        try {
                            if (frame.ebxw() != null) {
                                colors = frame.ebxw().eflj();
                            } else {
                                colors = ebxw().eflj();
                            }
                            inb.cfpn(colors, value);
                            if (frame.ebxw() != null) {
                                frame.ebxx(new wfr(colors));
                            } else if (!globalUpdated) {
                                ebxx(new wfr(colors));
                                globalUpdated = true;
                            }
                        } catch (System.Exception exception) {
                            throw new vim(string.Concat((object)StringTable.zlf(-881627454), (object)frameIndex), exception);
                        }
                        frameIndex++;
                    }
                }
                return;
            } finally {
                dnxx(true);
            }
        }
    }
    /// <summary>
    /// Unlike SetPaletteIndex, this also rewrites pixels. It reads the full-image region from each
    /// frame, builds a new table with cfpo, and uses RemapPixels to give each pixel the colour at
    /// its old index in the new table. The frame writes back its own table and pixels, while the
    /// first frame without a table writes the global ones.
    /// </summary>
    public override void ApplyColorScale(float value) {
        lock (dnxj) {
            try {
                dnxw(true);
                cslk();
                wlz frame;
                ActionOwner sourcePalette, targetPalette;
                int frameIndex = 0;
                bool globalUpdated = false;
                ImageRegion region;
                int[] pixels, framePixels, globalPixels;
                foreach (lkl block in bfqp) {
                    frame = (object)block as wlz;
                    if (frame != null) {
                        try {
                            // The region always spans the image's Width and Height, taken from the
                            // active frame when set, for every frame.
                            region = new ImageRegion(0, 0, Width, Height);
                            pixels = frame.bfob(region);
                            if (frame.ebxw() != null) {
                                sourcePalette = frame.ebxw();
                            } else {
                                sourcePalette = ebxw();
                            }
                            int[] colors = sourcePalette.eflj();
                            inb.cfpo(colors, value);
                            targetPalette = new wfr(colors);
                            if (frame.ebxw() != null) {
                                frame.ebxx(targetPalette);
                                framePixels = RemapPixels(sourcePalette, targetPalette, pixels);
                                frame.aiox(region, framePixels);
                            } else if (!globalUpdated) {
                                ebxx(targetPalette);
                                globalPixels = RemapPixels(sourcePalette, targetPalette, pixels);
                                aiox(region, globalPixels);
                                globalUpdated = true;
                            }
                        } catch (System.Exception exception) {
                            throw new vim(string.Concat((object)StringTable.zlf(-881627471), (object)frameIndex), exception);
                        }
                        frameIndex++;
                    }
                }
                return;
            } finally {
                dnxx(true);
            }
        }
    }
    /// <summary>
    /// Works the same as ApplyColorScale, but inb.cfpm builds the new table from separate red,
    /// green and blue factors.
    /// </summary>
    public override void ApplyColorMatrix(float red, float green, float blue) {
        lock (dnxj) {
            try {
                dnxw(true);
                cslk();
                wlz frame;
                ActionOwner sourcePalette, targetPalette;
                int frameIndex = 0;
                bool globalUpdated = false;
                ImageRegion region;
                int[] pixels, framePixels, globalPixels;
                foreach (lkl block in bfqp) {
                    frame = (object)block as wlz;
                    if (frame != null) {
                        try {
                            region = new ImageRegion(0, 0, Width, Height);
                            pixels = frame.bfob(region);
                            if (frame.ebxw() != null) {
                                sourcePalette = frame.ebxw();
                            } else {
                                sourcePalette = ebxw();
                            }
                            int[] colors = sourcePalette.eflj();
                            inb.cfpm(colors, red, green, blue);
                            targetPalette = new wfr(colors);
                            if (frame.ebxw() != null) {
                                frame.ebxx(targetPalette);
                                framePixels = RemapPixels(sourcePalette, targetPalette, pixels);
                                frame.aiox(region, framePixels);
                            } else if (!globalUpdated) {
                                ebxx(targetPalette);
                                globalPixels = RemapPixels(sourcePalette, targetPalette, pixels);
                                aiox(region, globalPixels);
                                globalUpdated = true;
                            }
                        } catch (System.Exception exception) {
                            throw new vim(string.Concat((object)StringTable.zlf(-881627286), (object)frameIndex), exception);
                        }
                        frameIndex++;
                    }
                }
                return;
            } finally {
                dnxx(true);
            }
        }
    }
    /// <summary>
    /// Applies one factor to all three channels through ApplyColorMatrix.
    /// </summary>
    public override void ApplyColorScale2(float value) {
        ApplyColorMatrix(value, value, value);
    }
    /// <summary>
    /// Draws source into region on every wlz block. If there is a global table, it is then replaced
    /// by the result of ljn.cvub, built from the active frame (Parent, cast to LayerBase) and the
    /// current table size. The replacement happens only when that result is non-null.
    /// </summary>
    public override void Draw(ImageRegion region, wfq source) {
        lock (dnxj) {
            try {
                dnxw();
                cslk();
                wlz frame;
                ActionOwner palette;
                foreach (lkl block in bfqp) {
                    frame = (object)block as wlz;
                    if (frame != null) {
                        frame.Draw(region, source);
                    }
                }
                if (ebxw() != null) {
                    palette = ljn.cvub((LayerBase)Parent, ebxw().efli());
                    if (palette != null) {
                        ebxx(palette);
                    }
                }
                return;
            } finally {
                dnxx();
            }
        }
    }
    /// <summary>
    /// ApplyAlpha and ApplyBrightness hold no lock while they loop. Children() locks only while
    /// taking the snapshot.
    /// </summary>
    public override void ApplyAlpha(int mode, byte alpha, int color) {
        cslk();
        foreach (lkl block in Children()) {
            wlz frame = (object)block as wlz;
            if (frame != null) {
                frame.bfov(mode, alpha, color);
            }
        }
    }
    public override void ApplyBrightness(int value) {
        cslk();
        foreach (lkl block in Children()) {
            wlz frame = (object)block as wlz;
            if (frame != null) {
                frame.bfow(value);
            }
        }
    }
    /// <summary>
    /// For each epw block, it scans forward and collects the later epw blocks up to the next wlz or
    /// gri block, which are then removed, so the first epw of each run is kept. Blocks of other
    /// kinds are passed over. For example, [epw, epw, X, epw, wlz] removes indices 1 and 3, and the
    /// scan then resumes after the wlz.
    /// </summary>
    internal void RemoveEmptyFrames() {
        cslk();
        int next, index, position;
        System.Collections.Generic.List<int> toRemove = new System.Collections.Generic.List<int>();
        for (index = 0; index < bfqp.Count; index++) {
            if ((object)bfqp[index] is epw) {
                lkl block;
                System.Collections.Generic.List<int> pending = new System.Collections.Generic.List<int>();
                next = index + 1;
                for (; next < bfqp.Count; next++) {
                    block = bfqp[next];
                    if ((object)block is epw) {
                        pending.Add(next);
                    } else if ((object)block is wlz || (object)block is gri) {
                        toRemove.AddRange((System.Collections.Generic.IEnumerable<int>)pending);
                        index = next;
                        break;
                    }
                }
                // If no wlz or gri block follows, nothing from that run is queued and the scan
                // ends, so epw blocks at the end of the list are kept.
                if (next == bfqp.Count) {
                    break;
                }
            }
        }
        // Removes in reverse order so that the indices still to be removed stay valid. Each owner
        // is cleared before the block leaves the list.
        for (position = toRemove.Count - 1; position >= 0; position--) {
            int removeIndex = toRemove[position];
            DataSource source = (object)bfqp[removeIndex] as DataSource;
            if (source != null) {
                source.ebys(null);
            }
            bfqp.RemoveAt(removeIndex);
        }
    }
    /// <summary>
    /// Drops every block without clearing owners or disposing anything. With the active frame null,
    /// Width and Height fall back to the header.
    /// </summary>
    internal void Clear() {
        cslk();
        bfqp.Clear();
        bfqq = null;
    }
    /// <summary>
    /// Rejects null, and rejects a DataSource owned by a different image. One already owned by this
    /// image is accepted, so the same block can be added twice. An out-of-range index throws in
    /// List.Insert before the owner is set.
    /// </summary>
    internal void InsertAt(int index, lkl block) {
        cslk();
        if (block == null) {
            throw new System.ArgumentNullException(StringTable.zlf(-881626515));
        }
        DataSource source = (object)block as DataSource;
        if (source != null && source.ebxv() != null && (object)source.ebxv() != (object)this) {
            throw new System.ArgumentOutOfRangeException(StringTable.zlf(-881626522), StringTable.zlf(-881626509));
        }
        bfqp.Insert(index, block);
        if (source != null) {
            source.ebys(this);
        }
    }
    /// <summary>
    /// Same checks as InsertAt, but appends at the end of the list.
    /// </summary>
    private void AddInternal(lkl block) {
        cslk();
        if (block == null) {
            throw new System.ArgumentNullException(StringTable.zlf(-881626620));
        }
        DataSource source = (object)block as DataSource;
        if (source != null && source.ebxv() != null && (object)source.ebxv() != (object)this) {
            throw new System.ArgumentOutOfRangeException(StringTable.zlf(-881626607), StringTable.zlf(-881626390));
        }
        bfqp.Add(block);
        if (source != null) {
            source.ebys(this);
        }
    }
    /// <summary>
    /// A DataSource must be owned by exactly this image, so an unowned one is rejected too. Other
    /// lkl blocks are removed without checks. Only the first occurrence is removed, and an absent
    /// block is ignored. If the removed block was the active frame, Parent becomes null.
    /// </summary>
    private void RemoveInternal(lkl block) {
        cslk();
        if (block == null) {
            throw new System.ArgumentNullException(StringTable.zlf(-881626440));
        }
        DataSource source = (object)block as DataSource;
        if (source != null && (object)source.ebxv() != (object)this) {
            throw new System.ArgumentOutOfRangeException(StringTable.zlf(-881626443), StringTable.zlf(-881626482));
        }
        bfqp.Remove(block);
        if (source != null) {
            source.ebys(null);
        }
        if ((object)bfqq == (object)block) {
            bfqq = null;
        }
    }
    /// <summary>
    /// Removes every extension block with the metadata name and code, then appends a new one
    /// holding bfmh.ctog() as UTF-8 when metadata is set. Repeated writes therefore leave at most
    /// one such block, always at the end of the list. Matches are collected first because removing
    /// inside the foreach would throw InvalidOperationException.
    /// </summary>
    private void UpdateMetadataBlock() {
        ejz extension;
        byte[] authCode;
        ejz created;
        System.Collections.Generic.List<lkl> obsolete = new System.Collections.Generic.List<lkl>();
        authCode = System.Text.Encoding.ASCII.GetBytes(StringTable.zlf(-881592575));
        foreach (lkl block in bfqp) {
            extension = (object)block as ejz;
            if (extension != null && extension.bfta() == StringTable.zlf(-881592549) && extension.bfsy().Length == 3 && extension.bfsy()[0] == authCode[0] && extension.bfsy()[1] == authCode[1] && extension.bfsy()[2] == authCode[2]) {
                obsolete.Add((lkl)extension);
            }
        }
        foreach (lkl block in obsolete) {
            RemoveInternal(block);
        }
        if (bfmh != null) {
            string text = bfmh.ctog();
            byte[] data = System.Text.Encoding.UTF8.GetBytes(text);
            created = new ejz();
            created.bftb(StringTable.zlf(-881592549));
            created.bfsz(authCode);
            created.bftd(data);
            AddInternal(created);
        }
    }
    /// <summary>
    /// Luma weights summing to 1.0 give a level from 0 to 255, which is forced to 255 only when
    /// strictly above threshold. For example, 0xFF808080 has level 128, so threshold 100 gives
    /// 0xFFFFFFFF and threshold 128 gives 0xFF000000. The -16777216 mask keeps the top byte.
    /// </summary>
    private void ApplyThreshold(int[] pixels, byte threshold) {
        for (int index = 0; index < pixels.Length; index++) {
            int color = pixels[index];
            byte level = (byte)(0.2126 * (color >> 16 & 255) + 0.7152 * (color >> 8 & 255) + 0.0722 * (color & 255));
            if (level > threshold) {
                level = 255;
            } else {
                level = 0;
            }
            pixels[index] = color & -16777216 | level << 16 | level << 8 | level;
        }
    }
    /// <summary>
    /// Each wlz block's table, or the global one if the frame has none, is copied. The filter gets
    /// the copy by ref along with the table object, and the result is stored as a new wfr. A null
    /// filter still stores an unchanged copy. Failures are wrapped in vim with the frame index.
    /// </summary>
    private void ApplyFilter(GifImage.PixelFilter filter) {
        cslk();
        wlz frame;
        int frameIndex = 0;
        int[] colors;
        ActionOwner palette;
        foreach (lkl block in bfqp) {
            frame = (object)block as wlz;
            if (frame != null) {
                try {
                    if (frame.ebxw() != null) {
                        colors = frame.ebxw().eflj();
                        palette = frame.ebxw();
                    } else {
                        colors = ebxw().eflj();
                        palette = ebxw();
                    }
                    if (filter != null) {
                        filter.Invoke(ref colors, palette);
                    }
                    if (frame.ebxw() != null) {
                        frame.ebxx(new wfr(colors));
                    } else {
                        ebxx(new wfr(colors));
                    }
                } catch (System.Exception exception) {
                    throw new vim(string.Concat((object)StringTable.zlf(-881627604), (object)frameIndex), exception);
                }
                frameIndex++;
            }
        }
    }
    /// <summary>
    /// Reports Animation and Palette as supported and leaves every other feature to the base class.
    /// </summary>
    protected override bool SupportsFeature(DataSource.qyp feature) {
        if (feature == DataSource.qyp.Animation || feature == DataSource.qyp.Palette) {
            return true;
        }
        return base.SupportsFeature(feature);
    }
    /// <summary>
    /// Writes the header first, then the global table if there is one, then each block in list
    /// order, then the optional trailer. The metadata block is refreshed before the block loop so
    /// that the current metadata is written and stale copies are not.
    /// </summary>
    protected override void WriteData(System.IO.Stream stream) {
        cslk();
        bfoz();
        ProfileReference writer = new ProfileReference(stream);
        try {
            try {
                bfqo.cjzy(writer);
                if (ebxw() != null) {
                    wew.flhq(writer, ebxw());
                }
                UpdateMetadataBlock();
                foreach (lkl block in bfqp) {
                    block.abpv(writer.avpw());
                }
                if (bfqr) {
                    writer.avqb(59);
                }
                // The writer's aepw() value is passed to abwf before returning.
                // fgh.blic().blig(writer) runs in finally even on failure, and the writer is
                // disposed after that.
                writer.abwf(writer.aepw());
                return;
            } finally {
                ((fgh)(object)fgh.blic()).blig(writer);
            }
        } finally {
            ((System.IDisposable)writer).Dispose();
        }
    }
    /// <summary>
    /// Needs an active frame and throws lcq without one. The pixels are written through that
    /// frame's aiox.
    /// </summary>
    protected override void Render(ImageRegion region, int[] pixels) {
        if (bfqq == null) {
            throw new lcq(StringTable.zlf(-881626296));
        }
        bfqq.aiox(region, pixels);
    }
    /// <summary>
    /// A new table must have 2, 4, 8, 16, 32, 64, 128 or 256 entries; 3 or 512 throws lcq before
    /// the base check runs. A null table passes.
    /// </summary>
    protected override void ValidateColorTable(ActionOwner oldPalette, ActionOwner newPalette) {
        if (newPalette != null && newPalette.efli() != 2 && newPalette.efli() != 4 && newPalette.efli() != 8 && newPalette.efli() != 16 && newPalette.efli() != 32 && newPalette.efli() != 64 && newPalette.efli() != 128 && newPalette.efli() != 256) {
            throw new lcq(StringTable.zlf(-881626338));
        }
        base.ValidateColorTable(oldPalette, newPalette);
    }
    /// <summary>
    /// The header is updated with the new table before the base class stores it.
    /// </summary>
    protected override void SetColorTable(ActionOwner oldPalette, ActionOwner newPalette) {
        bfqo.cjzx(newPalette);
        base.SetColorTable(oldPalette, newPalette);
    }
    /// <summary>
    /// Disposes every IDisposable child and empties the list under the lock. The active frame is
    /// nulled afterwards, and the base class is disposed last.
    /// </summary>
    protected override void Dispose2() {
        lock (dnxj) {
            try {
                dnxw();
                foreach (lkl block in bfqp) {
                    System.IDisposable disposable = (object)block as System.IDisposable;
                    if (disposable != null) {
                        disposable.Dispose();
                    }
                }
                bfqp.Clear();
            } finally {
                dnxx();
            }
        }
        bfqq = null;
        base.Dispose2();
    }
    /// <summary>
    /// Gives parsing code access to the private loading constructor.
    /// </summary>
    internal static GifImage Create(jib header, lkl[] blocks, ActionOwner palette, bool hasTrailer, wlz activeFrame) {
        return new GifImage(header, blocks, palette, hasTrailer, activeFrame);
    }
    internal override void NotifyChanged(object value) {
        object[] arguments = new object[2];
        arguments[0] = this;
        arguments[1] = value;
        ndo.deot().yth(ndo.deou(), "", arguments);
    }
    /// <summary>
    /// Uses two passes. The first finds each pixel's index in the old table through BitReader2.efll
    /// and stores it as a byte, which fits because tables have at most 256 entries. The second
    /// takes the colour at the same index in the new table. For example, a pixel matching old entry
    /// 1 becomes new entry 1.
    /// </summary>
    private int[] RemapPixels(ActionOwner sourcePalette, ActionOwner targetPalette, int[] pixels) {
        int index, position;
        byte[] indices = new byte[pixels.Length];
        int[] result = new int[pixels.Length];
        position = -1;
        BitReader2 lookup = new BitReader2(sourcePalette);
        foreach (int pixel in pixels) {
            position++;
            byte paletteIndex = (byte)lookup.efll(pixel);
            indices[position] = paletteIndex;
        }
        for (index = 0; index < pixels.Length; index++) {
            result[index] = targetPalette.eflj()[(int)indices[index]];
        }
        return result;
    }
    /// <summary>
    /// inb.cfpp picks the threshold from the colours themselves, passed as a one-element jagged
    /// array, and that threshold then goes to ApplyThreshold.
    /// </summary>
    private void ApplyAutoThreshold(ref int[] pixels, ActionOwner palette) {
        byte threshold = inb.cfpp(new int[][]{pixels});
        ApplyThreshold(pixels, threshold);
    }
    /// <summary>
    /// Uses the same luma as ApplyThreshold but no cutoff. For example, 0xFF102030 gives 3.40 +
    /// 22.89 + 3.47 = 29.76, which truncates to 29, so the result is 0xFF1D1D1D.
    /// </summary>
    private static void ApplyGrayscale(ref int[] pixels, ActionOwner palette) {
        for (int index = 0; index < pixels.Length; index++) {
            int color = pixels[index];
            byte level = (byte)(0.2126 * (color >> 16 & 255) + 0.7152 * (color >> 8 & 255) + 0.0722 * (color & 255));
            pixels[index] = color & -16777216 | level << 16 | level << 8 | level;
        }
    }
    private sealed partial class ActiveFrameAccessor : csi, pqu {
        /// <summary>
        /// Holds only the owner. Every member reads Owner.bfqq at call time, so it follows changes
        /// to the active frame.
        /// </summary>
        public ActiveFrameAccessor(GifImage owner) {
            Owner = owner;
        }
        public bool aior {
            get {
                return Owner.bfqq.aior;
            }
        }
        public qpb aios {
            get {
                return Owner.bfqq.aios;
            }
        }
        /// <summary>
        /// Throws lcq when there is no active frame. Otherwise it reads region into target through
        /// that frame.
        /// </summary>
        public void aiow(ImageRegion region, hvi target) {
            if (Owner.bfqq == null) {
                throw new lcq(StringTable.zlf(-881627034));
            }
            Owner.bfqq.aiow(region, target);
        }
        public void aiou(ImageRegion region, qpb options, nwy target) {
            Owner.bfqq.aiou(region, options, target);
        }
    }
}
