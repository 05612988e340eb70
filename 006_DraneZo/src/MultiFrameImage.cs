internal sealed partial class MultiFrameImage : Bitmap {
    /// <summary>
    /// Order matters: the adapter and source are set before InitializeFrames reads the source
    /// stream; with null options a fresh LoadOptions is used for loading but is not stored through
    /// SetLoadOptions.
    /// </summary>
    internal MultiFrameImage(GifWriter source, LoadOptions options) {
        if (options == null) {
            options = new LoadOptions();
        } else {
            SetLoadOptions(options);
        }
        SetElementHandler(new MultiFrameImage.FrameStateAdapter(this));
        SetSource(source);
        InitializeFrames(options);
        // Registration runs only when AssemblyCheck does not recognise the calling assembly.
        if (!AssemblyCheck.IsKnownAssembly(System.Reflection.Assembly.GetCallingAssembly())) {
            GifElement.Register(ref registration, source.GetStream());
        }
    }

    public sealed override bool IsValid() {
        // Returns false as soon as one frame is invalid, otherwise true.
        Frame[] allFrames = GetFrames();
        bool valid = true;
        for (int i = 0; i < allFrames.Length; i++) {
            valid = allFrames[i].IsValid();
            if (!valid) {
                break;
            }
        }

        return valid;
    }

    public FrameSet GetFrameSet() {
        return frameSet;
    }

    public Frame[] GetFrames() {
        // Returns a fresh copy of the array, so callers cannot replace frames in the image, though
        // the Frame objects themselves are shared.
        EnsureNotDisposed();
        Frame[] copy = new Frame[frames.Length];
        frames.CopyTo(copy, 0);
        return copy;
    }

    public Frame GetCurrentFrame() {
        EnsureNotDisposed();
        return currentFrame;
    }

    public void SetCurrentFrame(Frame frame) {
        EnsureNotDisposed();
        if (frame == null) {
            throw new System.ArgumentNullException(MapKeyResolver.GetString(1271293375));
        }

        // Reference comparison through object, so only a frame created by this image can become
        // current; a frame from another image throws ImageFrameException.
        if ((object)frame.GetOwner() != (object)this) {
            throw new ImageFrameException(MapKeyResolver.GetString(1271293390));
        }

        currentFrame = frame;
    }

    public int GetCurrentFrameIndex() {
        EnsureNotDisposed();
        // The index comes from the frame itself, not from a search of the array.
        return GetCurrentFrame().GetIndex();
    }

    public override int GetWidth() {
        EnsureNotDisposed();
        return width;
    }

    public override int GetHeight() {
        EnsureNotDisposed();
        return height;
    }

    public override int GetFrameCount() {
        EnsureNotDisposed();
        // Answers with the current frame's own count rather than the length of the frames array.
        return GetCurrentFrame().GetFrameCount();
    }

    public override float GetResolution() {
        // Before InitializeFrames sets a current frame, the base resolution is used.
        if (currentFrame != null) {
            return currentFrame.GetResolution();
        }

        return base.GetResolution();
    }

    public override ImageFormat GetFormat() {
        return ImageFormat.Dicom;
    }

    internal override bool HasFrameFlag() {
        // True if any frame reports the flag; only when none does is the base class asked.
        for (int count = frames.Length, i = 0; i < count; i++) {
            if (frames[i].HasFrameFlag()) {
                return true;
            }
        }

        return base.HasFrameFlag();
    }

    public void AddNumberedToFrames(string path, SaveOptions options) {
        EnsureNotDisposed();
        // Numbering starts at 1 and is prefixed to path: with path "x.png" frames 0 and 1 get
        // "1x.png" and "2x.png"; the image then reloads from its source stream.
        int number = 1;
        foreach (Frame frame in GetFrames()) {
            frame.AddFromStream(string.Concat((number++).ToString(), path), options);
        }

        ReloadFromStream(GetSource().GetStream());
    }

    public override void AddFromStream(System.IO.Stream stream, SaveOptions options, Bounds region) {
        EnsureNotDisposed();
        // Only the current frame receives the data, then the whole image reloads from the source
        // stream.
        currentFrame.AddFromStream(stream, options, region);
        ReloadFromStream(GetSource().GetStream());
    }

    public override void ProcessFrames(RenderTarget target, int index, ColorTable colorTable) {
        // Walks the frames field directly, without the disposal check GetFrames performs, passing
        // the same target, index and color table to every frame.
        foreach (Frame frame in frames) {
            frame.RenderFrame(target, index, colorTable);
        }
    }

    public override void SetScale(double scaleX, double scaleY) {
        // Always throws NotImplementedException; frame sizes are changed by ResizeFrames and
        // ScaleFramesTo.
        throw new System.NotImplementedException(MapKeyResolver.GetString(1271293194));
    }

    public sealed override void FlushFrames() {
        foreach (Frame frame in GetFrames()) {
            frame.FlushFrames();
        }
    }

    public override void ApplyToCurrentFrame(Painter painter) {
        EnsureNotDisposed();
        // Only the current frame is painted; ApplyToAllFrames below makes the same call on each
        // frame.
        GetCurrentFrame().ApplyToCurrentFrame(painter);
    }

    public void ApplyToAllFrames(Painter painter) {
        EnsureNotDisposed();
        foreach (Frame frame in GetFrames()) {
            frame.ApplyToCurrentFrame(painter);
        }
    }

    public override void ApplyFrameSettings(float angle, bool flag, ColorPalette palette) {
        EnsureNotDisposed();
        foreach (Frame frame in GetFrames()) {
            frame.ApplyFrameSettings(angle, flag, palette);
        }
    }

    public override void ResizeFrames(int newWidth, int newHeight, ResizeFilter filter) {
        EnsureNotDisposed();
        foreach (Frame frame in GetFrames()) {
            // Every frame gets the same absolute size, unlike ScaleFramesTo, which keeps each
            // frame's proportion to the image.
            frame.Resize(newWidth, newHeight, filter);
        }
    }

    public override void ResizeFrames(int newWidth, int newHeight, ResizeSampler sampler) {
        EnsureNotDisposed();
        foreach (Frame frame in GetFrames()) {
            frame.Resize(newWidth, newHeight, sampler);
        }
    }

    public override void StartFrameOperation(int value, ResizeFilter filter) {
        EnsureNotDisposed();
        foreach (Frame frame in GetFrames()) {
            frame.StartOperation(value, filter);
        }
    }

    public override void StopFrameOperation(int value, ResizeFilter filter) {
        EnsureNotDisposed();
        foreach (Frame frame in GetFrames()) {
            frame.StopOperation(value, filter);
        }
    }

    public void ScaleFramesTo(int newWidth, int newHeight, ResizeFilter filter) {
        EnsureNotDisposed();
        // Factors come from the image size: shrinking a 200-wide image to 100 gives 0.5, and a
        // 75-wide frame becomes (int)(37.5 + 0.5) = 38, rounding halves up.
        double scaleX = (double)newWidth / (double)GetWidth();
        double scaleY = (double)newHeight / (double)GetHeight();
        foreach (Frame frame in GetFrames()) {
            int frameWidth = (int)(scaleX * frame.GetWidth() + 0.5);
            int frameHeight = (int)(scaleY * frame.GetHeight() + 0.5);
            frame.Resize(frameWidth, frameHeight, filter);
        }
    }

    public override void SetCropRegion(Bounds region) {
        EnsureNotDisposed();
        // An empty region or any negative coordinate or size is rejected before any frame changes.
        if (region.IsEmpty() || (region.GetX() < 0 || region.GetY() < 0 || region.GetWidth() < 0 || region.GetHeight() < 0)) {
            throw new System.ArgumentException(MapKeyResolver.GetString(1271293238), MapKeyResolver.GetString(1271293259));
        }

        // Frames change in order with no rollback: if frame 2 fails, frames 0 and 1 keep the crop
        // and the error names index 2; the methods below follow the same pattern.
        for (int i = 0; i < GetFrames().Length; i++) {
            try {
                GetFrames()[i].SetCropRegion(region);
            } catch (System.Exception ex) {
                // The caught exception becomes the inner exception, and the frame index is
                // appended to the resolved message.
                throw new ImageProcessingException(string.Concat(MapKeyResolver.GetString(1271293264), i.ToString()), ex);
            }
        }
    }

    public override void ResetFrames() {
        EnsureNotDisposed();
        for (int i = 0; i < GetFrames().Length; i++) {
            try {
                GetFrames()[i].ResetFrames();
            } catch (System.Exception ex) {
                throw new ImageProcessingException(string.Concat(MapKeyResolver.GetString(1271293306), i.ToString()), ex);
            }
        }
    }

    public override void SetFrameByte(byte value) {
        EnsureNotDisposed();
        for (int i = 0; i < GetFrames().Length; i++) {
            try {
                GetFrames()[i].SetFrameByte(value);
            } catch (System.Exception ex) {
                throw new ImageProcessingException(string.Concat(MapKeyResolver.GetString(1271293098), i.ToString()), ex);
            }
        }
    }

    public override void ClearFrames() {
        EnsureNotDisposed();
        for (int i = 0; i < GetFrames().Length; i++) {
            try {
                GetFrames()[i].ClearFrames();
            } catch (System.Exception ex) {
                // ClearFrames and SetFrameValue reuse SetFrameByte's message key, so their
                // failures read alike apart from the index.
                throw new ImageProcessingException(string.Concat(MapKeyResolver.GetString(1271293098), i.ToString()), ex);
            }
        }
    }

    public override void SetFrameValue(double value) {
        // Delegates with channel -1, which each frame receives unchanged.
        SetFrameValue(value, -1);
    }

    public override void SetFrameValue(double value, int channel) {
        EnsureNotDisposed();
        for (int i = 0; i < GetFrames().Length; i++) {
            try {
                GetFrames()[i].SetFrameValue(value, channel);
            } catch (System.Exception ex) {
                throw new ImageProcessingException(string.Concat(MapKeyResolver.GetString(1271293098), i.ToString()), ex);
            }
        }
    }

    public override void SetCropRegion(int x, int y, int regionWidth, int regionHeight) {
        EnsureNotDisposed();
        for (int i = 0; i < GetFrames().Length; i++) {
            try {
                // Unlike the Bounds overload, coordinates and sizes are not validated here; each
                // frame receives them as given.
                GetFrames()[i].SetCropRegion(x, y, regionWidth, regionHeight);
            } catch (System.Exception ex) {
                throw new ImageProcessingException(string.Concat(MapKeyResolver.GetString(1271293264), i.ToString()), ex);
            }
        }
    }

    public override void SetFrameNumber(int value) {
        EnsureNotDisposed();
        for (int i = 0; i < GetFrames().Length; i++) {
            try {
                GetFrames()[i].SetFrameNumber(value);
            } catch (System.Exception ex) {
                throw new ImageProcessingException(string.Concat(MapKeyResolver.GetString(1271293156), i.ToString()), ex);
            }
        }
    }

    public override void SetFrameOpacity(float value) {
        EnsureNotDisposed();
        for (int i = 0; i < GetFrames().Length; i++) {
            try {
                GetFrames()[i].SetFrameOpacity(value);
            } catch (System.Exception ex) {
                throw new ImageProcessingException(string.Concat(MapKeyResolver.GetString(1271292951), i.ToString()), ex);
            }
        }
    }

    public override void SetFrameColor(float red, float green, float blue) {
        EnsureNotDisposed();
        for (int i = 0; i < GetFrames().Length; i++) {
            try {
                GetFrames()[i].SetFrameColor(red, green, blue);
            } catch (System.Exception ex) {
                throw new ImageProcessingException(string.Concat(MapKeyResolver.GetString(1271292988), i.ToString()), ex);
            }
        }
    }

    public override void ApplyFrameRegion(Bounds region, EffectOptions options) {
        EnsureNotDisposed();
        for (int i = 0; i < GetFrames().Length; i++) {
            try {
                GetFrames()[i].ApplyFrameRegion(region, options);
            } catch (System.Exception ex) {
                // ApplyFrameRegion uses the same message key as SetFrameColor.
                throw new ImageProcessingException(string.Concat(MapKeyResolver.GetString(1271292988), i.ToString()), ex);
            }
        }
    }

    public override void SetFrameColor(float value) {
        // One value drives red, green and blue alike.
        SetFrameColor(value, value, value);
    }

    public override void ApplyFrameByte(int index, byte value, int count) {
        // No explicit disposal check here; GetFrames performs it before any frame is touched.
        foreach (Frame frame in GetFrames()) {
            frame.ApplyByte(index, value, count);
        }
    }

    public override void ApplyFrameInt(int value) {
        foreach (Frame frame in GetFrames()) {
            frame.ApplyInt(value);
        }
    }

    protected override void ApplyFrameArray(Bounds region, int[] values) {
        EnsureNotDisposed();
        // Only the current frame receives the values.
        GetCurrentFrame().ApplyArray(region, values);
    }

    protected override void ReadFromStream(System.IO.Stream stream) {
        // Always throws NotImplementedException; construction loads frames through FrameSet.
        throw new System.NotImplementedException(MapKeyResolver.GetString(1271293194));
    }

    protected override void ReleaseResources() {
        // Null frames are skipped; each remaining frame is disposed before the frame set, then the
        // base resources.
        if (frames != null) {
            foreach (System.IDisposable frame in frames) {
                if (frame != null) {
                    frame.Dispose();
                }
            }
        }

        frameSet.Dispose();
        base.ReleaseResources();
    }

    private void InitializeFrames(LoadOptions options) {
        // The source stream must already be set, which the constructor does through SetSource
        // before calling this.
        if (GetSource().GetStream() == null) {
            throw new System.ArgumentNullException(MapKeyResolver.GetString(1271293028));
        }

        // The frame set is loaded only once; a later call keeps the existing one.
        if (frameSet == null) {
            frameSet = new FrameSet(GetSource().GetStream());
            frameSet.SetLoadOptions(options);
            frameSet.Load();
        }

        height = GetFrameSet().GetHeight();
        width = GetFrameSet().GetWidth();
        // At least one frame is always created: a set reporting 0 frames still yields one Frame,
        // so frames[0] below exists.
        int count = 1;
        if (frameSet.GetFrameCount() > 0) {
            count = frameSet.GetFrameCount();
        }

        frames = new Frame[count];
        for (int i = 0; i < count; i++) {
            // Each frame is created with this image as owner, which SetCurrentFrame relies on.
            frames[i] = new Frame(this, i, options);
        }

        // The first frame is current until SetCurrentFrame changes it.
        currentFrame = frames[0];
    }

    private sealed partial class FrameStateAdapter : ElementHandler, IParentLink {
        /// <summary>
        /// Holds the image rather than a frame, so each call below reaches whichever frame is
        /// current at that moment.
        /// </summary>
        public FrameStateAdapter(MultiFrameImage image) {
            owner = image;
        }

        public bool IsReady() {
            return owner.GetCurrentFrame().IsReady();
        }

        public Transform GetFrameState() {
            return owner.GetCurrentFrame().GetFrameState();
        }

        public void ApplyRegionSetting(Bounds region, LayoutOptions options) {
            // Both region methods check disposal first; IsReady and GetFrameState reach the same
            // check through GetCurrentFrame.
            owner.EnsureNotDisposed();
            Frame frame = owner.GetCurrentFrame();
            frame.ApplyRegionSetting(region, options);
        }

        public void ApplyRegionOptions(Bounds region, Transform transform, RenderOptions options) {
            owner.EnsureNotDisposed();
            Frame frame = owner.GetCurrentFrame();
            frame.ApplyRegionOptions(region, transform, options);
        }
    }
}
