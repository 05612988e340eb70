/*
 * Holds an indexed-colour image as an ordered list of child blocks (bfjx), a header object (bfjw,
 * a loz), an optional current frame (bfjy) and a flag (bfjz) for the closing byte. The locked
 * methods take the lock on cyev and bracket their work with cyfl and cyfm, with cyfm in a finally
 * block. They pass each edit on to every GifFrame child and then copy the resulting size back into
 * the header. The palette filters read a frame's own colour map, or the image's map when the frame
 * has none, change a copy of its entries and install it as a new mmr. Saving writes the header,
 * then the image colour map, then a rebuilt metadata block, then each child in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class GifImage : ImageBase2 {
        /// <summary>
        /// Takes an unowned frame as the only child and current frame. An explicit palette supplies
        /// the header's colour-table length and flags.
        /// </summary>
        public GifImage(GifFrame image, ColorMap palette, bool flags, byte colorComponents, byte bitsPerComponent, byte filter, bool mask) {
            // The list is created before the argument checks, so it exists even when a check
            // throws.
            bfjx = new List<mea>();
            if (image == null) throw new ArgumentNullException(StringTable.ypf(1422915407));
            // A frame that fbca already ties to an owner is rejected, so one frame never belongs
            // to two images.
            if (image.fbca() != null) throw new ArgumentException(StringTable.ypf(1422915412), StringTable.ypf(1422913779));
            ColorMap imagePalette = image.fbcb();
            int paletteLengthArg = 0;
            byte format;
            // There are three cases. With an explicit palette, the header is built from its length
            // and the given flags. With no palette on either side, the default map from qgk.dzbp
            // is used with flags false and 0, and it also becomes the image palette. Otherwise the
            // frame keeps its own map and the header gets length 0.
            if (palette != null) format = loz.cxcd(paletteLengthArg = palette.dckt(), true, flags, colorComponents); else if (imagePalette == null) {
                imagePalette = qgk.dzbp();
                int paletteLengthTmp = imagePalette.dckt();
                format = loz.cxcd(paletteLengthTmp, true, false, 0);
                paletteLengthArg = paletteLengthTmp;
                palette = imagePalette;
            } else format = loz.cxcd(0, false, false, 0);
            // The frame's GetLeft and GetTop are cast to ushort for the header. In C#'s default
            // unchecked context, values above 65535 keep only their low 16 bits.
            loz format_obj = new loz((ushort)image.GetLeft(), (ushort)image.GetTop(), format, bitsPerComponent, filter);
            // The header's cxcb must match the palette length. For example, a 256-entry palette
            // whose header reports another count throws eyr. A length of 0 skips the check.
            if (format_obj.cxcb() != paletteLengthArg && paletteLengthArg > 0) throw new eyr(StringTable.ypf(1422884354));
            bfjw = format_obj;
            bfjx.Add((mea) image);
            image.fbcz(this);
            bfjy = image;
            bfjz = mask;
            // In the case where the frame has its own map, palette is still null here, so fbcc
            // receives null.
            fbcc(palette);
            // The proxy lets outside callers reach the current frame through this image.
            fezt(new ImageProxy(this));
        }

        /// <summary>
        /// Sets the shared static bfjv once for the type, before the first instance is used.
        /// </summary>
        static GifImage() {
            bfjv = 40;
        }

        /// <summary>
        /// Reached only through Create. It adopts a list of child blocks read elsewhere, and fezd
        /// is filled from the matching metadata block if one parses.
        /// </summary>
        private GifImage(loz format, mea[] objects, ColorMap palette, bool mask, GifFrame image)
            : base(palette) {
            bfjx = new List<mea>();
            bfjw = format;
            foreach (mea obj in objects) {
                ErrorReporter form = obj as ErrorReporter;
                // Each ErrorReporter child is re-pointed at this image so that the later owner
                // checks in RemoveChildUnlocked pass.
                if (form != null)
                    form.fbcz(this);
                if (obj is siy) {
                    siy stream = (siy) obj;
                    try {
                        byte[] filterdata = stream.fcov();
                        byte[] exifHeader = System.Text.Encoding.ASCII.GetBytes(StringTable.ypf(1422882005));
                        // A block matches only when fcox equals the fixed name and fcov holds
                        // exactly 3 bytes equal to the first three signature bytes. A null or
                        // differently sized fcov is skipped.
                        if (stream.fcox() == StringTable.ypf(1422881827) && filterdata != null && filterdata.Length == 3 &&
                            (filterdata[0] == exifHeader[0] && filterdata[1] == exifHeader[1] && filterdata[2] == exifHeader[2])) {
                            xnh decoder = new xnh(System.Text.Encoding.UTF8);
                            Stream jpegData = new MemoryStream(stream.fcoz());
                            try {
                                // The decoder reads from the fcoz payload, limited to its length
                                // minus 257.
                                mhg reader = new mhg(decoder.gfho(jpegData, stream.fcoz().Length - 257));
                                fezd = reader.bvyk();
                            } finally {
                                ((IDisposable) jpegData).Dispose();
                            }
                        }
                    } catch (Exception) {
                    }
                }
            }
            // All blocks are appended, the matching metadata block included. UpdateMetadataBlock
            // replaces it at save time.
            bfjx.AddRange(objects);
            bfjz = mask;
            bfjy = image;
            fezt(new ImageProxy(this));
        }

        public override ColorFormat GetFormat() {
            return ColorFormat.Gif;
        }

        /// <summary>
        /// fezd is filled by the private constructor or by SetComment, and UpdateMetadataBlock
        /// turns it into a block on save.
        /// </summary>
        public override EncoderSettings GetComment() {
            return fezd;
        }

        public override void SetComment(EncoderSettings value) {
            fezd = value;
        }

        /// <summary>
        /// bfjz decides whether SaveToStream ends the output with the byte 0x3b.
        /// </summary>
        public bool GetWriteTrailer() {
            return bfjz;
        }

        public void SetWriteTrailer(bool value) {
            bfjz = value;
        }

        public bool GetHeaderFlag() {
            return bfjw.cxbx();
        }

        public void SetHeaderFlag(bool value) {
            bfjw.cxby(value);
        }

        public byte GetHeaderByte() {
            return bfjw.cxbz();
        }

        public void SetHeaderByte(byte value) {
            bfjw.cxca(value);
        }

        /// <summary>
        /// With a current frame, the width comes from its GetLeft. Without one, it comes from the
        /// header's cxbp.
        /// </summary>
        public override int GetWidth() {
            if (bfjy != null)
                return bfjy.GetLeft();
            else
                return bfjw.cxbp();
        }

        /// <summary>
        /// Follows the same rule as GetWidth: the current frame's GetTop, or the header's cxbr when
        /// there is no frame.
        /// </summary>
        public override int GetHeight() {
            if (bfjy != null)
                return bfjy.GetTop();
            else
                return bfjw.cxbr();
        }

        /// <summary>
        /// Returns the current frame's bit depth, or 0 when there is no frame.
        /// </summary>
        public override int GetIndex() {
            int rv = 0;
            if (bfjy != null)
                rv = bfjy.GetBitDepth();
            return rv;
        }

        /// <summary>
        /// Returns a copy of the list made under the lock, so later additions or removals do not
        /// change an array already handed out.
        /// </summary>
        public mea[] GetChildrenSynchronized() {
            lock (cyev) {
                try {
                    cyfl();
                    return CopyChildren();
                } finally {
                    cyfm();
                }
            }
        }

        public GifFrame GetFrame() {
            return bfjy;
        }

        /// <summary>
        /// A non-null frame must already be owned by this image, for example through AddChild or
        /// InsertChild. Null is accepted and clears the current frame.
        /// </summary>
        public void SetFrame(GifFrame obj) {
            if (obj != null) {
                if (obj.fbca() == null || obj.fbca() != this)
                    throw new eyr(StringTable.ypf(1422913784));
            }
            bfjy = obj;
        }

        /// <summary>
        /// The index comes from the header's cxbl. It is looked up only when a palette exists and
        /// the index is below its length. For example, index 10 with an 8-entry map returns the
        /// default czbg value.
        /// </summary>
        public override Adjustment GetBackground() {
            Adjustment transparentColor = Adjustment.czbg();
            if (fbcb() != null)
                if (bfjw.cxbl() < fbcb().dckt())
                    transparentColor = fbcb().awds(bfjw.cxbl());
            return transparentColor;
        }

        /// <summary>
        /// The image palette's dckw turns the colour into an index, which is narrowed to a byte.
        /// Without a palette the call does nothing.
        /// </summary>
        public override void SetBackground(Adjustment value) {
            if (fbcb() == null) return;
            bfjw.cxbm((byte)fbcb().dckw(value));
        }

        public byte GetCurrentIndex() {
            return bfjw.cxbl();
        }

        public void SetCurrentIndex(byte value) {
            bfjw.cxbm(value);
        }

        public byte GetLoopCount() {
            return bfjw.cxbt();
        }

        public void SetLoopCount(byte value) {
            bfjw.cxbu(value);
        }

        /// <summary>
        /// Checks only lua children, on a snapshot taken without the lock. The first lua whose bfkp
        /// is false ends the loop with false. A list with no lua returns true.
        /// </summary>
        public sealed override bool IsFullyOpaque() {
            mea[] objs = CopyChildren();
            bool rv = true;
            for (int i = 0; i < objs.Length; i++)
                if (objs[i] is lua) {
                    rv = ((lua) objs[i]).bfkp();
                    if (!rv) break;
                }
            return rv;
        }

        /// <summary>
        /// Returns false when no current frame is set.
        /// </summary>
        public override bool IsSelected() {
            if (bfjy == null) return false;
            return bfjy.GetHasTransparency();
        }

        public override void SetSelected(bool value) {
            bfjy.SetHasTransparency(value);
        }

        public override Adjustment GetOffset() {
            return bfjy.GetTransparentColor();
        }

        /// <summary>
        /// Compares with the default czbg value. A palette entry that equals that default therefore
        /// also reports no background.
        /// </summary>
        public override bool HasBackground() {
            return GetBackground() != Adjustment.czbg();
        }

        /// <summary>
        /// Uses the frame's bfku, and the base value when there is no frame.
        /// </summary>
        public override float GetOpacity() {
            if (bfjy != null)
                return bfjy.bfku();
            else
                return base.GetOpacity();
        }

        /// <summary>
        /// Returns true as soon as any GifFrame child reports bfkv. Otherwise the base class
        /// decides. Each pass takes a new locked snapshot.
        /// </summary>
        internal override bool ContainsFrame() {
            GifFrame image0 = null;
            int num = GetChildrenSynchronized().Length;

            for (int i = 0; i < num; i++) {
                GifFrame curimage = GetChildrenSynchronized()[i] as GifFrame;
                image0 = curimage;

                if (image0 != null && image0.bfkv())
                    return true;
            }

            return base.ContainsFrame();
        }

        /// <summary>
        /// Copies without locking. The locked methods call it inside their own lock, while
        /// IsFullyOpaque calls it outside any lock.
        /// </summary>
        internal mea[] CopyChildren() {
            return bfjx.ToArray();
        }

        /// <summary>
        /// Frames are drawn in list order from a snapshot. Children that are not GifFrame are
        /// passed over.
        /// </summary>
        public override void RenderTo(Region clip, int flags, ColorMap palette) {
            lock (cyev) {
                try {
                    cyfl();
                    foreach (mea @object in CopyChildren()) {
                        GifFrame image = @object as GifFrame;
                        if (image != null)
                            image.fezv(clip, flags, palette);
                    }
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Calls bfky only on the lua children of the snapshot.
        /// </summary>
        public sealed override void FlushPending() {
            lock (cyev) {
                try {
                    cyfl();
                    mea[] children = CopyChildren();
                    for (int i = 0; i < children.Length; i++)
                        if (children[i] is lua)
                            ((lua) children[i]).bfky();
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Applies the effect to every frame and then copies the current frame's size into the
        /// header. bfjy must be set, or the header step fails after the frames have already
        /// changed.
        /// </summary>
        public void RefreshHeader(Effect transform) {
            lock (cyev) {
                try {
                    cyfl();
                    cibd();
                    foreach (mea @object in bfjx) {
                        if (@object is GifFrame)
                            ((GifFrame)@object).bflf(transform);
                    }
                    bfjw.cxbq((ushort)bfjy.GetLeft());
                    bfjw.cxbs((ushort)bfjy.GetTop());
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Locked entry point for RemoveEmptyMarkers.
        /// </summary>
        public void PruneEmptyGroups() {
            lock (cyev) {
                try {
                    cyfl();
                    RemoveEmptyMarkers();
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Locked entry point for ClearChildrenUnlocked.
        /// </summary>
        public void ClearChildren() {
            lock (cyev) {
                try {
                    cyfl();
                    ClearChildrenUnlocked();
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Locked entry point for InsertChildUnlocked, which has the ownership rules.
        /// </summary>
        public void InsertChild(int index, mea @object) {
            lock (cyev) {
                try {
                    cyfl();
                    InsertChildUnlocked(index, @object);
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Locked entry point for AddChildUnlocked.
        /// </summary>
        public void AddChild(mea @object) {
            lock (cyev) {
                try {
                    cyfl();
                    AddChildUnlocked(@object);
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Locked entry point for RemoveChildUnlocked.
        /// </summary>
        public void RemoveChild(mea @object) {
            lock (cyev) {
                try {
                    cyfl();
                    RemoveChildUnlocked(@object);
                } finally {
                    cyfm();
                }
            }
        }



        /// <summary>
        /// Unlike RefreshHeader, this applies the effect to the current frame only. Other frames
        /// are left unchanged, and the header follows that frame's new size.
        /// </summary>
        public override void WriteTo(Effect transform) {
            lock (cyev) {
                try {
                    cyfl();
                    cibd();
                    bfjy.bflf(transform);
                    bfjw.cxbq((ushort)bfjy.GetLeft());
                    bfjw.cxbs((ushort)bfjy.GetTop());
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Rotates every frame with the same settings. The header then takes the current frame's
        /// size, which may have changed with the rotation.
        /// </summary>
        public override void ApplyTransform(float rotation, bool center, Adjustment transparentColor) {
            lock (cyev) {
                try {
                    cyfl();
                    cibd();
                    foreach (mea @object in bfjx) {
                        if (@object is GifFrame)
                            ((GifFrame)@object).avim(rotation, center, transparentColor);
                    }
                    bfjw.cxbq((ushort)bfjy.GetLeft());
                    bfjw.cxbs((ushort)bfjy.GetTop());
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Mirrors every frame, then copies the current frame's size into the header as the other
        /// transforms do.
        /// </summary>
        public override void ApplyFilter(bool mirrorX, Adjustment transparentColor) {
            lock (cyev) {
                try {
                    cyfl();
                    cibd();
                    foreach (mea @object in bfjx) {
                        if (@object is GifFrame)
                            ((GifFrame)@object).ffas(mirrorX, transparentColor);
                    }
                    bfjw.cxbq((ushort)bfjy.GetLeft());
                    bfjw.cxbs((ushort)bfjy.GetTop());
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Every frame is resized to the same requested size, and the header takes exactly that
        /// width and height.
        /// </summary>
        public override void ResizeTo(int width, int height, Anchor palette) {
            lock (cyev) {
                try {
                    cyfl();
                    cibd();
                    // The size checks sit inside the try, so a rejected width or height still
                    // reaches cyfm.
                    if (width <= 0) throw new ArgumentOutOfRangeException(StringTable.ypf(1422913590), StringTable.ypf(1422913539));
                    if (height <= 0) throw new ArgumentOutOfRangeException(StringTable.ypf(1422913661), StringTable.ypf(1422913610));
                    foreach (mea @object in bfjx) {
                        if (@object is GifFrame)
                            ((GifFrame)@object).fbcs(width, height, palette);
                    }
                    bfjw.cxbq((ushort)width);
                    bfjw.cxbs((ushort)height);
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Matches the Anchor overload, but each frame is resized with the given interpolation
        /// mode.
        /// </summary>
        public override void ResizeTo(int width, int height, Pen2 interpolationMode) {
            lock (cyev) {
                try {
                    cyfl();
                    cibd();
                    if (width <= 0) throw new ArgumentOutOfRangeException(StringTable.ypf(1422913931), StringTable.ypf(1422913539));
                    if (height <= 0) throw new ArgumentOutOfRangeException(StringTable.ypf(1422913936), StringTable.ypf(1422913610));
                    foreach (mea @object in bfjx) {
                        if (@object is GifFrame) {
                            ((GifFrame)@object).fbcb();
                            ((GifFrame)@object).fbcs(width, height, interpolationMode);
                        }
                    }
                    bfjw.cxbq((ushort)width);
                    bfjw.cxbs((ushort)height);
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Each frame is scaled by the ratio between the requested size and the current GetWidth
        /// and GetHeight, rounded to the nearest integer. For example, going from 200 to 100 gives
        /// a ratio of 0.5, so a frame with GetLeft 75 becomes (int)(37.5 + 0.5) = 38.
        /// </summary>
        public void ResizeProportional(int width, int height, Anchor palette) {
            lock (cyev) {
                try {
                    cyfl();
                    cibd();
                    double scaleX = (double) width/GetWidth();
                    double scaleY = (double) height/GetHeight();
                    foreach (mea @object in bfjx) {
                        GifFrame image = @object as GifFrame;
                        if (image != null) {
                            int objWidth = (int) (scaleX*image.GetLeft() + 0.5);
                            int objHeight = (int) (scaleY*image.GetTop() + 0.5);
                            image.fbcs(objWidth, objHeight, palette);
                        }
                    }
                    bfjw.cxbq((ushort)width);
                    bfjw.cxbs((ushort)height);
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Crops every frame to one area and then sets the header to the area's chyb and chyd.
        /// </summary>
        public override void SetRect(Bounds2 sourceImageArea) {
            lock (cyev) {
                try {
                    cyfl();
                    cibd();
                    // Rejects an area for which chyn is true or whose four components include a
                    // negative value.
                    if (sourceImageArea.chyn() ||
                        sourceImageArea.chxx() < 0 || sourceImageArea.chxz() < 0 ||
                        sourceImageArea.chyb() < 0 || sourceImageArea.chyd() < 0)
                        throw new ArgumentException(StringTable.ypf(1422888490), StringTable.ypf(1422913949));
                    // The area must also pass chyx against the image's own aeei bounds.
                    if (!aeei().chyx(sourceImageArea))
                        throw new ArgumentException(StringTable.ypf(1422914026), StringTable.ypf(1422913827));
                    int i = 0;
                    foreach (mea @object in bfjx) {
                        GifFrame image = @object as GifFrame;
                        if (image != null) {
                            try {
                                image.bflj(sourceImageArea);
                            } catch (Exception exception) {
                                // A frame failure is wrapped with i, which counts only GifFrame
                                // children. For example, the second frame reports 1 even if other
                                // blocks come before it.
                                throw new ImageChildException(StringTable.ypf(1422888460) + i, exception);
                            }
                            i++;
                        }
                    }
                    bfjw.cxbq((ushort)sourceImageArea.chyb());
                    bfjw.cxbs((ushort)sourceImageArea.chyd());
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Works on palette entries, not pixels, so the indices in each frame are unchanged.
        /// </summary>
        public override void ConvertToGrayscale() {
            lock (cyev) {
                try {
                    cyfl();
                    ApplyPaletteFilter(delegate(ref int[] components, ColorMap palette) {
                        for (int i = 0; i < components.Length; i++)
                        {
                            // I = (0.2126 * R) + (0.7152 * G) + (0.0722 * B)
                            int val = components[i];
                            // The weights add up to 1, so a channel mix from 0 to 255 fits in a
                            // byte. Pure red 255 gives (byte)54.2 = 54, so the result is 0x363636
                            // with the alpha kept.
                            byte gs = (byte)(0.2126 * (val >> 16 & 0xFF) +
                                             0.7152 * (val >> 8 & 0xFF) +
                                             0.0722 * (val & 0xFF));

                            // The mask keeps the top byte of the original entry, and the grey
                            // value fills all three lower bytes.
                            components[i] = (int)(val & 0xFF000000) | (int)((gs << 16) | (gs << 8) | (gs));
                        }
                    });
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Turns every palette entry into black or white around a fixed cut-off. See
        /// ApplyThresholdToPalette.
        /// </summary>
        public override void ApplyThreshold(byte threshold) {
            lock (cyev) {
                try {
                    cyfl();
                    ApplyPaletteFilter(delegate(ref int[] components, ColorMap palette) {
                        ApplyThresholdToPalette(components, threshold);
                    });
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Like ApplyThreshold, but the cut-off is worked out from each palette by
        /// ApplyAutoThresholdToPalette.
        /// </summary>
        public override void ApplyAutoThreshold() {
            lock (cyev) {
                try {
                    cyfl();
                    ApplyPaletteFilter(ApplyAutoThresholdToPalette);
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Uses the cyfl(true)/cyfm(true) pairing. The ive object receives ApplyContrastToPalettes
        /// through cheb, and gsi.busy then runs the adjustment over the aeei bounds. The using
        /// block disposes it afterwards.
        /// </summary>
        public override void ApplyBlur(double contrast) {
            lock (cyev) {
                try {
                    cyfl(true);
                    using (ive adjustment = new ive(this, aeei(), contrast)) {
                        adjustment.cheb(ApplyContrastToPalettes);
                        gsi.busy(this, aeei(), adjustment);
                    }
                } finally {
                    cyfm(true);
                }
            }
        }
        
        /// <summary>
        /// A frame with its own map gets a rotated copy installed on it. Frames that share the
        /// image map update it only once, because the newPalette flag stops the shared map from
        /// being rotated again for each sharing frame.
        /// </summary>
        public override void ApplyRotation(int rotation) {
            lock (cyev) {
                try {
                    cyfl(true);
                    cibd();
                    int j = 0;
                    bool newPalette = false;
                    foreach (mea @object in bfjx) {
                        GifFrame image = @object as GifFrame;
                        if (image != null) {
                            try {
                                int[] palette;
                                if (image.fbcb() != null)
                                    palette = image.fbcb().dcku();
                                else
                                    palette = fbcb().dcku();
                                aqq.akfg(palette, rotation);
                                if (image.fbcb() != null)
                                    image.fbcc(new mmr(palette));
                                else if (!newPalette) {
                                    fbcc(new mmr(palette));
                                    newPalette = true;
                                }
                            } catch (Exception exception) {
                                throw new ImageChildException(StringTable.ypf(1422888856) + j, exception);
                            }
                            j++;
                        }
                    }
                } finally {
                    cyfm(true);
                }
            }
        }

        /// <summary>
        /// Pixels are read over the whole image bounds before the map changes. After akfh adjusts
        /// the entries, RemapColors moves each pixel to the same index in the new map and writes
        /// the pixels back. A frame that shares the image map is handled only for the first such
        /// frame.
        /// </summary>
        public override void ApplyBrightness(float rotation) {
            lock (cyev) {
                try {
                    cyfl(true);
                    cibd();
                    int j = 0;
                    bool newPalette = false;
                    foreach (mea @object in bfjx) {
                        GifFrame image = @object as GifFrame;
                        if (image != null) {
                            try {
                                Bounds2 bounds = new Bounds2(0, 0, GetWidth(), GetHeight());
                                int[] colors = image.ffai(bounds);
                                ColorMap srcPalette;
                                if (image.fbcb() != null)
                                    srcPalette = image.fbcb();
                                else
                                    srcPalette = fbcb();
                                    
                                int[] tempPalette = srcPalette.dcku();
                                aqq.akfh(tempPalette, rotation);
                                ColorMap dstPalette = new mmr(tempPalette);
                                if (image.fbcb() != null) {
                                    image.fbcc(dstPalette);
                                    // The pixels are remapped with the old map as the source,
                                    // because the new map no longer holds the colours that were
                                    // read.
                                    int[] result = RemapColors(srcPalette, dstPalette, colors);
                                    image.erxu(bounds, result);
                                } else if (!newPalette) {
                                    fbcc(dstPalette);
                                    int[] result = RemapColors(srcPalette, dstPalette, colors);
                                    // Shared-map pixels are written through this image's erxu,
                                    // which passes to the current frame through WritePixels.
                                    erxu(bounds, result);
                                    newPalette = true;
                                }
                            } catch (Exception exception) {
                                throw new ImageChildException(StringTable.ypf(1422888907) + j, exception);
                            }
                            j++;
                        }
                    }
                } finally {
                    cyfm(true);
                }
            }
        }

        /// <summary>
        /// Follows the same steps as ApplyBrightness, but aqq.akff changes the map with separate
        /// red, green and blue factors.
        /// </summary>
        public override void ApplyColorAdjust(float newRed, float newGreen, float newBlue) {
            lock (cyev) {
                try {
                    cyfl(true);
                    cibd();
                    int j = 0;
                    bool newPalette = false;
                    foreach (mea @object in bfjx) {
                        GifFrame image = @object as GifFrame;
                        if (image != null) {
                            try {
                                Bounds2 bounds = new Bounds2(0, 0, GetWidth(), GetHeight());
                                int[] colors = image.ffai(bounds);
                                ColorMap srcPalette;
                                if (image.fbcb() != null)
                                    srcPalette = image.fbcb();
                                else
                                    srcPalette = fbcb();

                                int[] tempPalette = srcPalette.dcku();
                                aqq.akff(tempPalette, newRed, newGreen, newBlue);
                                ColorMap dstPalette = new mmr(tempPalette);
                                if (image.fbcb() != null) {
                                    image.fbcc(dstPalette);
                                    int[] result = RemapColors(srcPalette, dstPalette, colors);
                                    image.erxu(bounds, result);
                                } else if (!newPalette) {
                                    fbcc(dstPalette);
                                    int[] result = RemapColors(srcPalette, dstPalette, colors);
                                    erxu(bounds, result);
                                    newPalette = true;
                                }
                            } catch (Exception exception) {
                                throw new ImageChildException(StringTable.ypf(1422888752) + j, exception);
                            }
                            j++;
                        }
                    }
                } finally {
                    cyfm(true);
                }
            }
        }
        
        /// <summary>
        /// Applies one factor to all three channels through the three-value overload.
        /// </summary>
        public override void ApplyColorAdjust(float factor) {
            ApplyColorAdjust(factor, factor, factor);
        }

        /// <summary>
        /// Applies the selection to every frame. When an image map exists, axd.alrt then builds a
        /// new map of the same length from the current frame. A null result keeps the old map.
        /// </summary>
        public override void ApplySelection(Bounds2 area, MaskSource transform) {
            lock (cyev) {
                try {
                    cyfl();
                    cibd();
                    foreach (mea @object in bfjx) {
                        if (@object is GifFrame)
                            ((GifFrame) @object).bflr(area, transform);
                    }
                    if (fbcb() != null) {
                        ColorMap newPalette = axd.alrt(GetFrame(), fbcb().dckt());
                        if (newPalette != null) fbcc(newPalette);
                    }
                } finally {
                    cyfm();
                }
            }
        }

        /// <summary>
        /// Takes no lock of its own. It works on a locked snapshot, so the frames are changed
        /// outside the lock.
        /// </summary>
        public override void ApplyFade(int index, byte newIndex, int colorTableIndex) {
            cibd();
            foreach (mea @object in GetChildrenSynchronized()) {
                if (@object is GifFrame)
                    ((GifFrame)@object).ffat(index, newIndex, colorTableIndex);
            }
        }

        /// <summary>
        /// Follows the same unlocked, snapshot-based pattern as ApplyFade.
        /// </summary>
        public override void ApplyGamma(int index) {
            cibd();
            foreach (mea @object in GetChildrenSynchronized()) {
                if (@object is GifFrame)
                    ((GifFrame) @object).ffau(index); 
            }
        }

        /// <summary>
        /// Within each run of umy blocks that ends at a GifFrame or lja, only the first umy is
        /// kept. For example, [umy, umy, umy, frame] drops the second and third. A run that reaches
        /// the end of the list without a frame is kept whole.
        /// </summary>
        internal void RemoveEmptyMarkers() {
            cibd();
            List<int> formsToRemove = new List<int>();
            for (int i = 0; i < bfjx.Count; i++)
            {
                if (bfjx[i] is umy) {
                    List<int> tempRemove = new List<int>();
                    int j;
                    for (j = i + 1; j < bfjx.Count; j++) {
                        mea @object = bfjx[j];
                        if (@object is umy)
                            tempRemove.Add(j);
                        else if (@object is GifFrame || @object is lja) {
                            formsToRemove.AddRange(tempRemove);
                            // Moving i to the frame means the loop's i++ resumes the search just
                            // after it.
                            i = j;
                            break;
                        }
                    }
                    // No frame follows, so no later umy can start a run that ends at a frame, and
                    // the search stops.
                    if (j == bfjx.Count) break;
                }
            }
            // The indices were collected in ascending order, so removing them from the end keeps
            // the earlier indices valid. Each removed ErrorReporter has its owner cleared first.
            for (int i = formsToRemove.Count - 1; i >= 0; i--) {
                int formIndex = formsToRemove[i];
                ErrorReporter form = bfjx[formIndex] as ErrorReporter;
                if (form != null)
                    form.fbcz(null);
                bfjx.RemoveAt(formIndex);
            }
        }

        /// <summary>
        /// Empties the list and clears the current frame.
        /// </summary>
        internal void ClearChildrenUnlocked() {
            cibd();
            bfjx.Clear();
            bfjy = null;
        }

        /// <summary>
        /// Null is rejected, and so is an ErrorReporter owned by another image. An object this
        /// image already owns passes the check and is inserted again, so the list can then hold it
        /// twice.
        /// </summary>
        internal void InsertChildUnlocked(int index, mea @object) {
            cibd();
            if (@object == null) throw new ArgumentNullException(StringTable.ypf(1422913832));
            ErrorReporter form = @object as ErrorReporter;
            if (form != null && form.fbca() != null && form.fbca() != this)
                throw new ArgumentOutOfRangeException(StringTable.ypf(1422913845), StringTable.ypf(1422913794));
            bfjx.Insert(index, @object);
            if (form != null) form.fbcz(this);
        }

        /// <summary>
        /// Uses the same rules as InsertChildUnlocked, but appends at the end.
        /// </summary>
        private void AddChildUnlocked(mea @object) {
            cibd();
            if (@object == null) throw new ArgumentNullException(StringTable.ypf(1422913879));
            ErrorReporter form = @object as ErrorReporter;
            if (form != null && form.fbca() != null && form.fbca() != this)
                throw new ArgumentOutOfRangeException(StringTable.ypf(1422913884), StringTable.ypf(1422914217));
            bfjx.Add(@object);
            if (form != null)
                form.fbcz(this);
        }

        /// <summary>
        /// An ErrorReporter must be owned by this image, so an unowned one is also rejected.
        /// Another object that is not in the list is removed silently, because List.Remove just
        /// returns false.
        /// </summary>
        private void RemoveChildUnlocked(mea @object) {
            cibd();
            if (@object == null) throw new ArgumentNullException(StringTable.ypf(1422914299));
            ErrorReporter itemName = @object as ErrorReporter;
            if (itemName != null && itemName.fbca() != this)
                throw new ArgumentOutOfRangeException(StringTable.ypf(1422914240), StringTable.ypf(1422914253));

            bfjx.Remove(@object);
            if (itemName != null)
                itemName.fbcz(null);
            // Removing the current frame leaves the image with no frame, so later frame-based
            // calls have nothing to use.
            if (bfjy == @object)
                bfjy = null;
        }

        /// <summary>
        /// Runs on every save. It deletes each block with the fixed name and 3-byte signature, then
        /// appends a new one built from fezd as UTF-8 text, or none when fezd is null. The rebuilt
        /// block therefore always ends up last in the list.
        /// </summary>
        private void UpdateMetadataBlock() {
            siy stream;
            List<mea> exifsToRemove = new List<mea>();
            byte[] exifSignature = System.Text.Encoding.ASCII.GetBytes(StringTable.ypf(1422882005));
            foreach (mea obj in bfjx) {
                stream = obj as siy;
                if (stream != null && stream.fcox() == StringTable.ypf(1422881827) &&
                    stream.fcov().Length == 3 &&
                    (stream.fcov()[0] == exifSignature[0] && stream.fcov()[1] == exifSignature[1] &&
                        stream.fcov()[2] == exifSignature[2]))
                    exifsToRemove.Add(obj);
            }
            // Removal goes through RemoveChildUnlocked, so an ErrorReporter block must be owned by
            // this image.
            foreach (mea obj in exifsToRemove)
                RemoveChildUnlocked(obj);

            if (fezd != null) {
                string tagsData = fezd.fsba();
                byte[] tagsArray = System.Text.Encoding.UTF8.GetBytes(tagsData);
                stream = new siy();
                stream.fcoy(StringTable.ypf(1422881827));
                stream.fcow(exifSignature);
                stream.fcpa(tagsArray);
                AddChildUnlocked(stream);
            }
        }
        
        /// <summary>
        /// Luminance above the factor becomes 255 and anything else becomes 0. With factor 128, an
        /// entry of luminance 128 turns black and one of 129 turns white. The alpha byte is kept.
        /// </summary>
        private void ApplyThresholdToPalette(int[] palette, byte factor) {
            for (int i = 0; i < palette.Length; i++) {
                int value = palette[i];
                byte food = (byte) (0.2126*((value >> 16) & 0xFF) + 0.7152*((value >> 8) & 0xFF) +
                    0.0722*(value & 0xFF));
                if (food > factor)
                    food = 255;
                else
                    food = 0;
                palette[i] = (int) (value & 0xFF000000) | (int) (food << 16) | (int) (food << 8) | (int) (food);
            }
        }

        /// <summary>
        /// Each frame's delegate receives a copy of the entries from dcku together with the map
        /// itself. The delegate may replace the array by ref. The result is wrapped in a new mmr
        /// and installed on the frame, or on the image when the frame has no map.
        /// </summary>
        private void ApplyPaletteFilter(eem filter) {
            eem proc = filter;
            cibd();
            int j = 0;
            foreach (mea @object in bfjx) {
                GifFrame image = @object as GifFrame;
                if (image != null) {
                    try {
                        int[] palette;
                        ColorMap newPalette;
                        if (image.fbcb() != null) {
                            palette = image.fbcb().dcku();
                            newPalette = image.fbcb();
                        } else {
                            // Frames without their own map each re-read fbcb, so with several such
                            // frames the filter runs once for each of them on the image map as it
                            // was left by the previous frame.
                            palette = fbcb().dcku();
                            newPalette = fbcb();
                        }
                        if (proc != null)
                            proc(ref palette, newPalette);
                        if (image.fbcb() != null)
                            image.fbcc(new mmr(palette));
                        else
                            fbcc(new mmr(palette));
                    } catch (Exception exception) {
                        // The failure is wrapped with j, counted over GifFrame children only.
                        throw new ImageChildException(StringTable.ypf(1422888566) + j, exception);
                    }
                    j++;
                }
            }
        }

        /// <summary>
        /// Blocks of kind Extension or Comment are always skipped. Any other kind is decided by the
        /// base class.
        /// </summary>
        protected override bool ShouldSkipBlock(ErrorReporter.ContentKind kind) {
            if (kind == ErrorReporter.ContentKind.Extension || kind == ErrorReporter.ContentKind.Comment)
            {
                return true;
            }
            return base.ShouldSkipBlock(kind);
        }
        
        /// <summary>
        /// The order is fixed: header, image colour map, metadata rebuild, then every child in list
        /// order. The closing 0x3b byte follows only when bfjz is set, and bazy(agfu()) comes last.
        /// </summary>
        protected override void SaveToStream(Stream stream) {
            cibd();
            bzjd();
            ImageData data = new ImageData(stream);
            try {
                try {
                    bfjw.cxcf(data);
                    if (fbcb() != null)
                        hks.bzhh(data, fbcb());
                    // The metadata must be rebuilt before the children are written, because it
                    // changes the child list that the loop below goes through.
                    UpdateMetadataBlock();
                    foreach (mea @object in bfjx)
                        @object.adgt(data.bavm());
                    if (bfjz)
                        data.fter(0x3b);
                    data.bazy(data.agfu());
                } finally {
                    // This runs even when writing fails, and before the data object is disposed in
                    // the outer finally.
                    skw.fcxz().fcyb(data);
                }
            } finally {
                ((IDisposable)data).Dispose();
            }
        }

        /// <summary>
        /// Pixels always go to the current frame, and the call fails with eyr when none is set.
        /// </summary>
        protected override void WritePixels(Bounds2 area, int[] components) {
            if (bfjy == null)
                throw new eyr(StringTable.ypf(1422914059));
            bfjy.erxu(area, components);
        }

        /// <summary>
        /// Accepts only maps of 2, 4, 8, 16, 32, 64, 128 or 256 entries. For example, a 12-entry
        /// map throws eyr. A null map skips the size check and goes straight to the base class.
        /// </summary>
        protected override void ValidateColorCount(ColorMap oldMap, ColorMap newMap) {
            if (newMap != null) {
                if (newMap.dckt() != 2 && newMap.dckt() != 4 && newMap.dckt() != 8 && newMap.dckt() != 16 && newMap.dckt() != 32 &&
                    newMap.dckt() != 64)
                    if (newMap.dckt() != 128 && newMap.dckt() != 256)
                        throw new eyr(StringTable.ypf(1422914141));
            }
            base.ValidateColorCount(oldMap, newMap);
        }

        /// <summary>
        /// The header takes the new map before the base class records it.
        /// </summary>
        protected override void SetColorTable(ColorMap oldMap, ColorMap newMap) {
            bfjw.cxce(newMap);
            base.SetColorTable(oldMap, newMap);
        }

        /// <summary>
        /// Under the lock, every IDisposable child is disposed and the list is emptied. The current
        /// frame is cleared after the lock is released, and then the base class cleans up.
        /// </summary>
        protected override void DisposeChildren() {
            lock (cyev) {
                try {
                    cyfl();
                    foreach (mea @object in bfjx) {
                        if (@object is IDisposable)
                            ((IDisposable)@object).Dispose();
                    }
                    bfjx.Clear();
                } finally {
                    cyfm();
                }
            }
            bfjy = null;
            base.DisposeChildren();
        }

        /// <summary>
        /// The writeTrailer argument becomes bfjz, which SaveToStream checks.
        /// </summary>
        internal static GifImage Create(loz format, mea[] objs, ColorMap palette, bool writeTrailer, GifFrame image) {
            return new GifImage(format, objs, palette, writeTrailer, image);
        }

        /// <summary>
        /// Left empty, so changes of parent have no effect on this image.
        /// </summary>
        internal override void OnParentChanged(object parent) {
        }
        
        /// <summary>
        /// Each pixel is first turned into its index in the source map by PaletteMap.dckw and
        /// narrowed to a byte. That index then selects the entry in the target map. For example, a
        /// pixel equal to source entry 5 becomes target entry 5.
        /// </summary>
        private int[] RemapColors(ColorMap source, ColorMap target, int[] colors) {
            int i, flag1 = -1;
            byte[] tmpImage = new byte[colors.Length];
            int[] output = new int[colors.Length];
            
            
            PaletteMap decoder = new PaletteMap(source);
            foreach (int component in colors) {
                flag1++;
                byte b = (byte)decoder.dckw(component);
                tmpImage[flag1] = b;
            }

            for (i = 0; i < colors.Length; i++)
            {
                output[i] = target.dcku()[(tmpImage[i])];
            }
            return output;
        }

        /// <summary>
        /// The single palette is wrapped as a one-element jagged array for akfi, and the result is
        /// used as the cut-off in ApplyThresholdToPalette.
        /// </summary>
        private void ApplyAutoThresholdToPalette(ref int[] data, ColorMap palette) {
            byte threshold = aqq.akfi(new int[][] { data });
            ApplyThresholdToPalette(data, threshold);
        }
        
        /// <summary>
        /// The palette callback that ApplyBlur passes to ive.
        /// </summary>
        private void ApplyContrastToPalettes() {
            ApplyPaletteFilter(AdjustContrastPalette);
        }
        
        /// <summary>
        /// When a map is supplied, it is replaced by qgk.dzbm and rendered into through fezv at the
        /// current GetIndex. Its entries then become the new palette. With a null map the entries
        /// are left unchanged.
        /// </summary>
        private void AdjustContrastPalette(ref int[] components, ColorMap palette) {
            if (palette != null) {
                palette = qgk.dzbm();
                fezv(default(Region), GetIndex(), palette);
                components = palette.dcku();
            }
        }

        private sealed partial class ImageProxy : IFrameHost, IFrameSource {
            /// <summary>
            /// bfml keeps the owning image, so each call reaches whichever frame is current at call
            /// time.
            /// </summary>
            public ImageProxy(GifImage owner) {
                bfml = owner;
            }

            /// <summary>
            /// Reads the current frame directly. Of the forwarding methods, only Render checks for
            /// a missing frame first.
            /// </summary>
            public bool IsEnabled() {
                return bfml.bfjy.akeu();
            }

            public Header GetSource() {
                return bfml.bfjy.akev();
            }

            /// <summary>
            /// Throws eyr instead of forwarding when the owner has no current frame.
            /// </summary>
            public void Render(Bounds2 area, Context context) {
                if (bfml.bfjy == null)
                    throw new eyr(StringTable.ypf(1422915381));
                bfml.bfjy.akez(area, context);
            }

            /// <summary>
            /// Forwards the area, header and arguments unchanged to the current frame's akfa.
            /// </summary>
            public void RenderWithPalette(Bounds2 area, Header header, FrameArgs args) {
                bfml.bfjy.akfa(area, header, args);
            }
        }
    }
