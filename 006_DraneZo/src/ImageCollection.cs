/*
 * Wraps a list of TIFF frames behind the ImageBase2 API, with one frame marked active. Per-image
 * getters and setters (size, resolution, lock, colour, transform, opacity) read and write only the
 * active frame's object or its Directory. Bulk edits loop over the frames inside a SyncRoot lock
 * and a BeginUpdate/EndUpdate pair closed in finally. Each frame's container reference records
 * membership: adding sets it to this collection, removing clears it, and a frame owned by another
 * container is rejected. Saving writes one TIFF header and then each frame in list order, and a
 * private sink forwards frame-source rendering calls to the active frame.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A multi-frame TIFF image that holds its frames as child images and forwards
/// most image operations either to the active frame or to every frame.
/// </summary>
internal sealed class ImageCollection : ImageBase2
{
    /// <summary>
    /// Frames in list order, which is the order WriteFrames saves them and the indexing used by
    /// InsertChild, ReplaceChild and RemoveChild; each entry added here has its container set to
    /// this collection.
    /// </summary>
    private List<TiffImage> children = new List<TiffImage>();
    /// <summary>
    /// Passed to TiffWriter.CreateDocument on save. It stays at this default until a constructor
    /// copies the first frame's directory format or SetFormat replaces it.
    /// </summary>
    private DocumentFormat format = DocumentFormat.TiffLittleEndian;
    /// <summary>
    /// Target of every per-image accessor; null after construction from an empty array or after
    /// ReleaseResources, in which case GetActiveChild throws.
    /// </summary>
    private TiffImage activeChild;

    public ImageCollection(TiffImage image)
    {
        if (image == null)
        {
            throw new ArgumentNullException(StringTable.GetString(1422671374));
        }

        // The frame must be added before SetActiveChild, because SetActiveChild rejects a frame
        // whose container is not this collection, and AddChild is what sets it.
        AddChild(image);
        format = image.Directory.Format;
        SetActiveChild(image);
        // The sink holds this collection and routes frame-source calls to whichever frame is
        // active at call time.
        SetFrameSource(new ChildEventSink(this));
    }

    public ImageCollection(TiffImage[] images)
    {
        if (images == null)
        {
            throw new ArgumentNullException(StringTable.GetString(1422671387));
        }

        // An empty array leaves no active frame and keeps the default format, so later calls that
        // go through GetActiveChild throw ImageException.
        if (images.Length != 0)
        {
            // AddChildren sets each container to this, which lets images[0] pass the membership
            // check in SetActiveChild.
            AddChildren(images);
            SetActiveChild(images[0]);
            format = GetActiveChild().Directory.Format;
        }

        SetFrameSource(new ChildEventSink(this));
    }

    public override bool IsEnabled()
    {
        return GetActiveChild().HasExtraSamples;
    }

    public override bool IsSelected()
    {
        return GetActiveChild().IsPlanar;
    }

    public override void SetSelected(bool value)
    {
    }

    public override ColorFormat GetFileFormat()
    {
        return ColorFormat.Tiff;
    }

    public override bool IsLocked()
    {
        return GetActiveChild().Directory.IsLocked;
    }

    /// <summary>
    /// Only the active frame's lock flag changes; SyncStripData runs after the flag is written, and
    /// other frames keep their own flag.
    /// </summary>
    public override void SetLocked(bool value)
    {
        GetActiveChild().Directory.IsLocked = value;
        GetActiveChild().SyncStripData();
    }

    public DocumentFormat GetFormat()
    {
        VerifyNotDisposed();
        return format;
    }

    /// <summary>
    /// Takes effect at the next SaveToStream, where the stored format chooses how the document is
    /// created.
    /// </summary>
    public void SetFormat(DocumentFormat value)
    {
        VerifyNotDisposed();
        format = value;
        SetModified(true);
    }

    /// <summary>
    /// Falls back to the base class value when the active frame's directory has no X resolution
    /// entry.
    /// </summary>
    public override double GetXResolution()
    {
        if (GetActiveChild().Directory.XResolution != null)
        {
            return GetActiveChild().Directory.XResolution.Value;
        }

        return base.GetXResolution();
    }

    /// <summary>
    /// SetResolution always writes both axes, so the current Y (from the directory, or the base
    /// default when absent) is read first to keep it. Example: Y stored as 300, SetXResolution(150)
    /// writes X=150, Y=300.
    /// </summary>
    public override void SetXResolution(double value)
    {
        if (GetActiveChild().Directory.YResolution != null)
        {
            SetResolution(value, GetActiveChild().Directory.YResolution.Value);
        }
        else
        {
            SetResolution(value, base.GetYResolution());
        }

        SetModified(true);
    }

    public override double GetYResolution()
    {
        if (GetActiveChild().Directory.YResolution != null)
        {
            return GetActiveChild().Directory.YResolution.Value;
        }

        return base.GetYResolution();
    }

    /// <summary>
    /// Mirror of SetXResolution: the existing X value, or the base default, is passed back so only
    /// Y changes.
    /// </summary>
    public override void SetYResolution(double value)
    {
        if (GetActiveChild().Directory.XResolution != null)
        {
            SetResolution(GetActiveChild().Directory.XResolution.Value, value);
        }
        else
        {
            SetResolution(base.GetXResolution(), value);
        }

        SetModified(true);
    }

    public override Adjustment GetColor()
    {
        return GetActiveChild().Background;
    }

    public override void SetColor(Adjustment value)
    {
        GetActiveChild().Background = value;
    }

    public override int GetPageCount()
    {
        VerifyNotDisposed();
        return GetActiveChild().Bits;
    }

    /// <summary>
    /// Throws rather than returning null, so every accessor built on it fails with ImageException
    /// on a collection with no active frame.
    /// </summary>
    public TiffImage GetActiveChild()
    {
        VerifyNotDisposed();
        if (activeChild == null)
        {
            throw new ImageException(StringTable.GetString(1422671456));
        }

        return activeChild;
    }

    /// <summary>
    /// Null is accepted and clears the active frame. A non-null frame must already belong to this
    /// collection through AddChild, AddChildren, InsertChild or ReplaceChild.
    /// </summary>
    public void SetActiveChild(TiffImage child)
    {
        VerifyNotDisposed();
        if (child != null && !ReferenceEquals(child.GetContainer(), this))
        {
            throw new ImageException(StringTable.GetString(1422671439));
        }

        activeChild = child;
    }

    /// <summary>
    /// Returns a copy, so loops over it are unaffected if the list changes during iteration, and
    /// writes to the array do not reach the list.
    /// </summary>
    public TiffImage[] GetChildrenArray()
    {
        VerifyNotDisposed();
        TiffImage[] result = new TiffImage[children.Count];
        children.CopyTo(result, 0);
        return result;
    }

    public override int GetHeight()
    {
        VerifyNotDisposed();
        return GetActiveChild().Height;
    }

    public override int GetWidth()
    {
        VerifyNotDisposed();
        return GetActiveChild().Width;
    }

    /// <summary>
    /// Stops at the first frame that reports false; an empty collection yields true.
    /// </summary>
    public sealed override bool AreAllChildrenValid()
    {
        TiffImage[] items = GetChildrenArray();
        bool valid = true;
        for (int i = 0; i < items.Length; i++)
        {
            valid = items[i].AreAllChildrenValid();
            if (!valid)
            {
                break;
            }
        }

        return valid;
    }

    public Bounds GetBounds()
    {
        return activeChild.GetSource();
    }

    public void SetBounds(Bounds value)
    {
        activeChild.SetSource(value);
    }

    /// <summary>
    /// With no active frame this falls back to the base opacity instead of throwing.
    /// </summary>
    public override float GetOpacity()
    {
        if (activeChild == null)
        {
            return base.GetOpacity();
        }

        return activeChild.GetOpacity();
    }

    public override EncoderSettings GetTransform()
    {
        return activeChild.Profile;
    }

    public override void SetTransform(EncoderSettings value)
    {
        activeChild.Profile = value;
    }

    /// <summary>
    /// Returns true as soon as any frame reports true, otherwise the base class result.
    /// </summary>
    internal override bool AnyChildHasFlag()
    {
        int count = GetChildrenArray().Length;
        for (int i = 0; i < count; i++)
        {
            if (GetChildrenArray()[i].AnyChildHasFlag())
            {
                return true;
            }
        }

        return base.AnyChildHasFlag();
    }

    /// <summary>
    /// Calls NormalizeResolutions on each frame over a snapshot of the list.
    /// </summary>
    public void ReleaseChildren()
    {
        foreach (TiffImage child in GetChildrenArray())
        {
            child.NormalizeResolutions();
        }
    }

    /// <summary>
    /// Iterates the live list, not a snapshot, while holding SyncRoot; EndUpdate runs in finally
    /// even if a frame throws.
    /// </summary>
    public override void RenderChildren(Region region, int mode, ColorMap colorMap)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                foreach (TiffImage child in children)
                {
                    child.RenderRegion(region, mode, colorMap);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Convert.ToUInt32 rounds to the nearest integer, with halves to even, so 72.7 gives 73 and
    /// 300.5 gives 300. It throws OverflowException for negative or too-large values. Only the
    /// active frame's directory is written.
    /// </summary>
    public override void SetResolution(double xResolution, double yResolution)
    {
        GetActiveChild().Directory.XResolution = new Resolution(Convert.ToUInt32(xResolution));
        GetActiveChild().Directory.YResolution = new Resolution(Convert.ToUInt32(yResolution));
    }

    public sealed override void ResetChildren()
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                foreach (TiffImage child in GetChildrenArray())
                {
                    child.ResetChildren();
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Only the active frame gets the effect; ApplyEffectToChildren applies it to every frame.
    /// </summary>
    public override void ApplyEffect(Effect effect)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                GetActiveChild().ApplyEffect(effect);
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public void ApplyEffectToChildren(Effect effect)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                foreach (TiffImage child in GetChildrenArray())
                {
                    child.ApplyEffect(effect);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public override void ApplyFill(float amount, bool flag, Adjustment adjustment)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                foreach (TiffImage child in GetChildrenArray())
                {
                    child.ApplyFill(amount, flag, adjustment);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public override void ApplyOutline(bool flag, Adjustment adjustment)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                foreach (TiffImage child in GetChildrenArray())
                {
                    child.ApplyOutlineCore(flag, adjustment);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// A frame whose container is already this collection passes the check and is appended again,
    /// so the list can hold it twice. A null argument fails on GetContainer with
    /// NullReferenceException.
    /// </summary>
    public void AddChild(TiffImage child)
    {
        VerifyNotDisposed();
        if (child.GetContainer() == null || ReferenceEquals(child.GetContainer(), this))
        {
            child.SetContainer(this);
            children.Add(child);
            return;
        }

        throw new ImageException(StringTable.GetString(1422671762));
    }

    /// <summary>
    /// Each non-null frame of the other collection is cloned and the clone is added through
    /// AddChild; the other collection's frames and list are left as they were.
    /// </summary>
    public void AddChildrenFrom(ImageCollection other)
    {
        int count = other.children.Count;
        for (int i = 0; i < count; i++)
        {
            TiffImage child = other.children[i];
            if (child != null)
            {
                TiffImage copy = TiffImage.Clone(child);
                AddChild(copy);
            }
        }
    }

    /// <summary>
    /// Every entry is validated before any container is set or the list changes, so one null or
    /// foreign frame leaves the collection unchanged. Duplicates within the array are not checked.
    /// </summary>
    public void AddChildren(TiffImage[] items)
    {
        VerifyNotDisposed();
        if (items == null)
        {
            throw new ImageException(StringTable.GetString(1422671863));
        }

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == null)
            {
                throw new ImageException(StringTable.GetString(1422671824));
            }

            if (!ReferenceEquals(items[i].GetContainer(), this) && items[i].GetContainer() != null)
            {
                throw new ImageException(StringTable.GetString(1422671762));
            }
        }

        foreach (TiffImage item in items)
        {
            item.SetContainer(this);
        }

        children.AddRange(items);
    }

    /// <summary>
    /// The index must be below Count, so inserting at the end is rejected. With 3 frames only
    /// indices 0 to 2 are accepted, and AddChild appends instead.
    /// </summary>
    public void InsertChild(int index, TiffImage child)
    {
        VerifyNotDisposed();
        if (child == null)
        {
            throw new ImageException(StringTable.GetString(1422671678));
        }

        if (!ReferenceEquals(child.GetContainer(), this) && child.GetContainer() != null)
        {
            throw new ImageException(StringTable.GetString(1422671762));
        }

        if (children.Count <= index || index < 0)
        {
            throw new ImageException(StringTable.GetString(1422671634));
        }

        children.Insert(index, child);
        child.SetContainer(this);
    }

    /// <summary>
    /// The same index range as InsertChild applies. The old frame is returned with its container
    /// cleared. If it was active, the first frame becomes active, which is the new frame when index
    /// is 0.
    /// </summary>
    public TiffImage ReplaceChild(int index, TiffImage child)
    {
        VerifyNotDisposed();
        if (child == null)
        {
            throw new ImageException(StringTable.GetString(1422671678));
        }

        if (!ReferenceEquals(child.GetContainer(), this) && child.GetContainer() != null)
        {
            throw new ImageException(StringTable.GetString(1422671762));
        }

        if (children.Count <= index || index < 0)
        {
            throw new ImageException(StringTable.GetString(1422671733));
        }

        child.SetContainer(this);
        TiffImage previous = children[index];
        children.RemoveAt(index);
        children.Insert(index, child);
        if (ReferenceEquals(GetActiveChild(), previous))
        {
            SetActiveChild(children[0]);
        }

        previous.SetContainer(null);
        return previous;
    }

    /// <summary>
    /// Refuses to remove the active frame and refuses to empty the list. Callers must call
    /// SetActiveChild with another frame first, and an out-of-range index throws ImageException.
    /// </summary>
    public TiffImage RemoveChild(int index)
    {
        VerifyNotDisposed();
        if (index >= 0 && index < children.Count)
        {
            TiffImage child = children[index];
            if (ReferenceEquals(GetActiveChild(), child))
            {
                throw new ImageException(StringTable.GetString(1422671689));
            }

            if (children.Count > 1)
            {
                children.RemoveAt(index);
            }
            else
            {
                throw new ImageException(StringTable.GetString(1422669996));
            }

            child.SetContainer(null);
            return child;
        }

        throw new ImageException(StringTable.GetString(1422671733));
    }

    /// <summary>
    /// Removes by reference. It throws ArgumentNullException for null and
    /// ArgumentOutOfRangeException when the frame belongs elsewhere. It also refuses the active
    /// frame and the last remaining frame.
    /// </summary>
    public void RemoveChild(TiffImage child)
    {
        VerifyNotDisposed();
        if (child == null)
        {
            throw new ArgumentNullException(StringTable.GetString(1422669970));
        }

        if (!ReferenceEquals(child.GetContainer(), this))
        {
            throw new ArgumentOutOfRangeException(StringTable.GetString(1422669983), StringTable.GetString(1422670052));
        }

        if (ReferenceEquals(GetActiveChild(), child))
        {
            throw new ImageException(StringTable.GetString(1422671689));
        }

        if (children.Count > 1)
        {
            children.Remove(child);
            child.SetContainer(null);
            return;
        }

        throw new ImageException(StringTable.GetString(1422669996));
    }

    public override void Resize(int width, int height, Anchor anchor)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                // VerifyNotDisposed sits inside try, so a disposed collection still gets EndUpdate
                // to balance the BeginUpdate above.
                VerifyNotDisposed();
                // Every frame gets the same target size regardless of its current size;
                // ScaleChildren keeps the proportions between frames instead.
                foreach (TiffImage child in children)
                {
                    child.ResizeFrame(width, height, anchor);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public override void Resize(int width, int height, Pen2 settings)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                foreach (TiffImage child in children)
                {
                    child.ResizeFrame(width, height, settings);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// BeginUpdate and EndUpdate are paired in try/finally, so a failing frame still closes the
    /// update.
    /// </summary>
    public override void PaintChildren(int width, Anchor anchor)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                foreach (TiffImage child in children)
                {
                    child.ResizeToWidth(width, anchor);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Same as PaintChildren: BeginUpdate and EndUpdate are paired in try/finally.
    /// </summary>
    public override void PaintChildrenOutline(int height, Anchor anchor)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                foreach (TiffImage child in children)
                {
                    child.ResizeToHeight(height, anchor);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Ratios come from the active frame's size and are applied to each frame's own size, rounding
    /// half up. Example: active 200x100 scaled to 100x50 gives 0.5 and 0.5, so a 301x99 frame
    /// becomes 151x50. This runs without the lock or update bracket.
    /// </summary>
    public void ScaleChildren(int width, int height, Anchor anchor)
    {
        double xRatio = (double)width / (double)GetWidth();
        double yRatio = (double)height / (double)GetHeight();
        foreach (TiffImage child in children)
        {
            int newWidth = (int)(xRatio * child.Width + 0.5);
            int newHeight = (int)(yRatio * child.Height + 0.5);
            child.ResizeFrame(newWidth, newHeight, anchor);
        }
    }

    public override void Crop(Bounds2 area)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                // The area is validated once, before any frame is touched; an empty area or any
                // negative coordinate or size is rejected.
                if (area.IsEmpty || area.X < 0 || area.Y < 0 || area.Width < 0 || area.Height < 0)
                {
                    throw new ArgumentException(StringTable.GetString(1422888490), StringTable.GetString(1422669857));
                }

                for (int i = 0; i < children.Count; i++)
                {
                    try
                    {
                        children[i].Crop(area);
                    }
                    catch (Exception ex)
                    {
                        // The frame index is appended to the message. Frames before the failing
                        // one stay cropped, and EndUpdate still runs through finally.
                        throw new ImageChildException(StringTable.GetString(1422888460) + i, ex);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Same per-frame pattern as Crop: the first failing frame stops the loop and is reported with
    /// its index as ImageChildException.
    /// </summary>
    public override void Prepare()
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                for (int i = 0; i < children.Count; i++)
                {
                    try
                    {
                        children[i].Prepare();
                    }
                    catch (Exception ex)
                    {
                        throw new ImageChildException(StringTable.GetString(1422888566) + i, ex);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Applies the same alpha byte to every frame, wrapping the first failure with the frame index.
    /// </summary>
    public override void ApplyAlpha(byte value)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                for (int i = 0; i < children.Count; i++)
                {
                    try
                    {
                        children[i].ApplyAlpha(value);
                    }
                    catch (Exception ex)
                    {
                        throw new ImageChildException(StringTable.GetString(1422888870) + i, ex);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Flushes frames in list order under the lock; the first failure aborts the remaining frames.
    /// </summary>
    public override void Flush()
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                for (int i = 0; i < children.Count; i++)
                {
                    try
                    {
                        children[i].Flush();
                    }
                    catch (Exception ex)
                    {
                        throw new ImageChildException(StringTable.GetString(1422888870) + i, ex);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// All frames share one threshold and window size; a failure is wrapped with the failing
    /// frame's index.
    /// </summary>
    public override void Binarize(double threshold, int windowSize)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                for (int i = 0; i < children.Count; i++)
                {
                    try
                    {
                        children[i].Binarize(threshold, windowSize);
                    }
                    catch (Exception ex)
                    {
                        throw new ImageChildException(StringTable.GetString(1422888870) + i, ex);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public override void Binarize(double threshold)
    {
        // Passes -1 as the window size to the two-argument overload.
        Binarize(threshold, -1);
    }

    /// <summary>
    /// Same margins for every frame, in left, right, top, bottom order; failures are wrapped like
    /// the Bounds2 overload, without its upfront validation.
    /// </summary>
    public override void Crop(int left, int right, int top, int bottom)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                for (int i = 0; i < children.Count; i++)
                {
                    try
                    {
                        children[i].Crop(left, right, top, bottom);
                    }
                    catch (Exception ex)
                    {
                        throw new ImageChildException(StringTable.GetString(1422888460) + i, ex);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Per-frame loop like Crop, with failures reported with the frame index.
    /// </summary>
    public override void ApplyThickness(int value)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                for (int i = 0; i < children.Count; i++)
                {
                    try
                    {
                        children[i].ApplyThickness(value);
                    }
                    catch (Exception ex)
                    {
                        throw new ImageChildException(StringTable.GetString(1422888856) + i, ex);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Per-frame loop like Crop, with failures reported with the frame index.
    /// </summary>
    public override void ApplyScale(float value)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                for (int i = 0; i < children.Count; i++)
                {
                    try
                    {
                        children[i].ApplyScale(value);
                    }
                    catch (Exception ex)
                    {
                        throw new ImageChildException(StringTable.GetString(1422888907) + i, ex);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Each frame gets the same three channel gammas; the first failing frame ends the loop.
    /// </summary>
    public override void AdjustGamma(float red, float green, float blue)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                VerifyNotDisposed();
                for (int i = 0; i < children.Count; i++)
                {
                    try
                    {
                        children[i].AdjustGamma(red, green, blue);
                    }
                    catch (Exception ex)
                    {
                        throw new ImageChildException(StringTable.GetString(1422888752) + i, ex);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public override void AdjustGamma(float gamma)
    {
        // One gamma value is used for red, green and blue.
        AdjustGamma(gamma, gamma, gamma);
    }

    /// <summary>
    /// The disposed check happens inside GetChildrenArray, and iteration is over that snapshot.
    /// </summary>
    public override void ApplyRenderOptions(Bounds2 area, MaskSource options)
    {
        lock (SyncRoot)
        {
            BeginUpdate();
            try
            {
                foreach (TiffImage child in GetChildrenArray())
                {
                    child.ApplyRenderOptions(area, options);
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Runs over a snapshot without the lock or the update bracket, unlike most bulk operations
    /// here.
    /// </summary>
    public override void ApplyFilter(int oldColor, byte tolerance, int newColor)
    {
        foreach (TiffImage child in GetChildrenArray())
        {
            child.ApplyFilterCore(oldColor, tolerance, newColor);
        }
    }

    /// <summary>
    /// Like ApplyFilter, this runs over a snapshot without the lock or BeginUpdate/EndUpdate.
    /// </summary>
    public override void ApplyBlur(int color)
    {
        foreach (TiffImage child in GetChildrenArray())
        {
            child.ApplyBlurCore(color);
        }
    }

    /// <summary>
    /// The stream is wrapped in ImageData, which the using block disposes after all frames are
    /// written; the document is created with the stored format.
    /// </summary>
    protected override void SaveToStream(Stream stream)
    {
        VerifyNotDisposed();
        EnsureReadyToSave();
        using (ImageData data = new ImageData(stream))
        {
            TiffDocument document = TiffWriter.CreateDocument(data, format);
            WriteFrames(document);
        }
    }

    /// <summary>
    /// Disposes every frame, then clears the list and the active frame before the base cleanup, so
    /// later accessors throw instead of touching disposed frames.
    /// </summary>
    protected override void ReleaseResources()
    {
        VerifyNotDisposed();
        foreach (TiffImage child in children)
        {
            child.Dispose();
        }

        children.Clear();
        activeChild = null;
        base.ReleaseResources();
    }

    /// <summary>
    /// Pixels go only to the active frame.
    /// </summary>
    protected override void ApplyMask(Bounds2 area, int[] pixels)
    {
        VerifyNotDisposed();
        GetActiveChild().WritePixels(area, pixels);
    }

    internal override void OnStateChanged(object state)
    {
    }

    /// <summary>
    /// Rewinds to offset 0 and writes the header once, then each frame in list order. The third
    /// argument is true only for the last frame: with 3 frames only i=2 passes true. An empty list
    /// writes just the header.
    /// </summary>
    private void WriteFrames(TiffDocument document)
    {
        VerifyNotDisposed();
        document.SetPosition(0L);
        TiffFieldWriter.WriteHeader(document);
        for (int i = 0; i < children.Count; i++)
        {
            TiffImage child = children[i];
            TiffImage.WriteImage(child, document, i == children.Count - 1, child.Directory, child.GetSource(), child.Profile, child.GetArea());
        }
    }

    /// <summary>
    /// Routes frame-host and frame-source calls to whichever frame is active when each call is
    /// made.
    /// </summary>
    private sealed class ChildEventSink : IFrameHost, IFrameSource
    {
        private readonly ImageCollection owner;

        public ChildEventSink(ImageCollection owner)
        {
            this.owner = owner;
        }

        public bool IsActive()
        {
            // Reads the field directly, so with no active frame this raises NullReferenceException
            // rather than the ImageException from GetActiveChild.
            return owner.activeChild.IsActive();
        }

        public Header GetState()
        {
            return owner.activeChild.GetState();
        }

        public void Render(Bounds2 area, Context context)
        {
            owner.VerifyNotDisposed();
            // Goes through GetActiveChild, so a missing active frame gives ImageException here.
            owner.GetActiveChild().Render(area, context);
        }

        public void RenderWithContext(Bounds2 area, Header header, FrameArgs args)
        {
            owner.VerifyNotDisposed();
            owner.activeChild.RenderWithContext(area, header, args);
        }
    }
}
