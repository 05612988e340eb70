using System;
using System.IO;
using System.Reflection;

/// <summary>
/// Wraps a multi-frame image, read through an ImageReader, as one image whose frames are DicomFrame
/// objects. Construction loads and decompresses the stream, takes the size from the reader's rows
/// and columns, and builds one frame per reported frame, at least one. Whole-image operations fan
/// out to every frame, while writing, filtering, bit depth and pixel writes go to the active frame,
/// which starts as the first frame. A FrameProxy handed to the base class forwards header and
/// processing calls to whichever frame is active when it is called.
/// </summary>
internal sealed class CompositeImage : ImageBase2
{
    /// <summary>
    /// Width and height are set once in CreateObjects from the reader; resizing or scaling the
    /// frames later does not change them.
    /// </summary>
    private int width;
    private int height;
    private ImageReader reader;
    private DicomFrame[] frames;
    private DicomFrame activeFrame;

    internal CompositeImage(ImageData aData, ReadOptions aParameters)
    {
        // Null parameters are replaced with defaults, so only caller-supplied options go through
        // VerifyParameters.
        if (aParameters == null)
            aParameters = new ReadOptions();
        else
            VerifyParameters(aParameters);

        InitializeAccessDelegate(new FrameProxy(this));

        // SetData has to come first because CreateObjects reads the stream back through GetData.
        SetData(aData);
        CreateObjects(aParameters);

        if (!TrustChecker.CheckAssemblyInMemory(Assembly.GetCallingAssembly()))
            ErrorReporter.LogImage(ref _LogImageFields_value, aData.GetStream());
    }

    public sealed override bool IsReady
    {
        get
        {
            DicomFrame[] aFrames = GetFrames();

            // Every frame must be ready. The loop stops at the first frame that is not, and an
            // empty frame set would count as ready.
            bool fIsReady = true;
            for (int i = 0; i < aFrames.Length; i++)
            {
                fIsReady = aFrames[i].IsReady;
                if (!fIsReady)
                    break;
            }

            return fIsReady;
        }
    }

    public ImageReader GetReader()
    {
        return reader;
    }

    /// <summary>
    /// Returns a fresh copy of the frame array on each call, so callers cannot replace the stored
    /// frames, and loops that call it per iteration allocate each time.
    /// </summary>
    public DicomFrame[] GetFrames()
    {
        ThrowIfDisposed();

        DicomFrame[] aFrames = new DicomFrame[frames.Length];
        frames.CopyTo(aFrames, 0);

        return aFrames;
    }

    public DicomFrame GetActiveFrame()
    {
        ThrowIfDisposed();

        return activeFrame;
    }

    public void SetActiveFrame(DicomFrame aFrame)
    {
        ThrowIfDisposed();

        if (aFrame == null)
            throw new System.ArgumentNullException("aFrame");
        // Only a frame whose GetImage returns this very image can become active.
        if (aFrame.GetImage() != this)
            throw new InvalidFrameException("DicomCurrentFrameNotThisImageFrame");

        activeFrame = aFrame;
    }

    public int GetActiveFrameIndex()
    {
        ThrowIfDisposed();

        return GetActiveFrame().FrameIndex;
    }

    public override int Width
    {
        get
        {
            ThrowIfDisposed();

            return width;
        }
    }
    public override int Height
    {
        get
        {
            ThrowIfDisposed();

            return height;
        }
    }
    public override int BitDepth
    {
        get
        {
            ThrowIfDisposed();

            // Bit depth is read from the active frame's PixelCount, so it can change when another
            // frame is made active.
            return GetActiveFrame().PixelCount;
        }
    }

    public override float Scale
    {
        get
        {
            // Scale does not check for disposal, and it falls back to the base value while no
            // frame is active.
            if (activeFrame != null)
                return activeFrame.Scale;
            else
                return base.Scale;
        }
    }

    public override ColorFormat Format
    {
        get
        {
            return ColorFormat.Dicom;
        }
    }

    internal override bool HasAnyAlpha
    {
        get
        {
            // Reports alpha if any frame has it; the base class is asked only when none do.
            for (int i = 0; i < frames.Length; i++)
                if (frames[i].HasAnyAlpha)
                    return true;

            return base.HasAnyAlpha;
        }
    }

    public void WriteFrames(string aNameFormat, OutputOptions aOptions)
    {
        ThrowIfDisposed();

        // Each frame's file name is the 1-based counter prefixed to aNameFormat, so "scan.png"
        // yields "1scan.png", "2scan.png" and so on. The source stream is saved after all frames
        // are written.
        int div = 1;
        foreach (DicomFrame aFrame in GetFrames())
            aFrame.WriteTo(div++ + aNameFormat, aOptions);

        SaveStream(GetData().GetStream());
    }

    public override void WriteTo(Stream aStream, OutputOptions aOptions, Bounds2 aBounds)
    {
        ThrowIfDisposed();

        // Only the active frame is written, however many frames exist.
        activeFrame.WriteTo(aStream, aOptions, aBounds);

        SaveStream(GetData().GetStream());
    }

    public override void ApplyRegion(Region aRegion, int aValue, ColorMap aMap)
    {
        // Uses the stored array directly, so unlike the GetFrames-based loops it does not pass
        // through the disposal check.
        foreach (DicomFrame aFrame in frames)
            aFrame.ApplyFrameRegion(aRegion, aValue, aMap);
    }

    public sealed override void Commit()
    {
        foreach (DicomFrame aFrame in GetFrames())
            aFrame.Commit();
    }

    public override void ApplyFilter(Effect aEffect)
    {
        ThrowIfDisposed();

        // Filters the active frame only; ApplyFilterToFrames applies the same effect to every
        // frame.
        GetActiveFrame().ApplyFilter(aEffect);
    }

    public void ApplyFilterToFrames(Effect aEffect)
    {
        ThrowIfDisposed();

        foreach (DicomFrame aFrame in GetFrames())
            aFrame.ApplyFilter(aEffect);
    }

    public override void Render(float aValue, bool aFlag, Adjustment aAdjustment)
    {
        ThrowIfDisposed();

        foreach (DicomFrame aFrame in GetFrames())
            aFrame.Render(aValue, aFlag, aAdjustment);
    }

    public override void SetOffset(int aX, int aY, Anchor aAnchor)
    {
        ThrowIfDisposed();

        foreach (DicomFrame aFrame in GetFrames())
            aFrame.Resize(aX, aY, aAnchor);
    }

    public override void SetOffset(int aX, int aY, Pen2 aPen)
    {
        ThrowIfDisposed();

        foreach (DicomFrame aFrame in GetFrames())
            aFrame.Resize(aX, aY, aPen);
    }

    public override void SetX(int aValue, Anchor aAnchor)
    {
        ThrowIfDisposed();

        foreach (DicomFrame aFrame in GetFrames())
            aFrame.ResizeWidth(aValue, aAnchor);
    }

    public override void SetY(int aValue, Anchor aAnchor)
    {
        ThrowIfDisposed();

        foreach (DicomFrame aFrame in GetFrames())
            aFrame.ResizeHeight(aValue, aAnchor);
    }

    public void ScaleTo(int aWidth, int aHeight, Anchor aAnchor)
    {
        ThrowIfDisposed();

        // Ratios come from the composite's stored size and are applied to each frame's own size
        // with rounding. A 200x100 image scaled to 300x50 turns a 101x41 frame into 152x21.
        double dX = (double)aWidth / Width;
        double dY = (double)aHeight / Height;

        foreach (DicomFrame aFrame in GetFrames())
        {
            int iWidth = (int)(dX * aFrame.Width + 0.5);
            int iHeight = (int)(dY * aFrame.Height + 0.5);
            aFrame.Resize(iWidth, iHeight, aAnchor);
        }
    }

    public override void Clip(Bounds2 aRect)
    {
        ThrowIfDisposed();

        // The rectangle is checked once up front, so an empty or negatively placed rectangle fails
        // before any frame is changed.
        if (aRect.IsEmpty || (aRect.LLX < 0 || aRect.LLY < 0 || aRect.URX < 0 || aRect.URY < 0))
            throw new System.ArgumentException("InvalidRectangle", "aRect");

        for (int i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].Clip(aRect);
            }
            catch (Exception ecp)
            {
                // A failing frame stops the loop. Earlier frames stay clipped, and the error is
                // rethrown as ImageChildException with the frame index appended to the message
                // key.
                throw new ImageChildException("DicomSetColorExceptionOnFrameIndex" + i, ecp);
            }
        }
    }

    public override void Reset()
    {
        Exception ecp = null;
        ThrowIfDisposed();
        for (int i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].Reset();
            }
            catch (Exception ecp2)
            {
                ecp = ecp2;
                // ecp only carries the caught exception into the wrapper; frames after the failing
                // index are left untouched.
                throw new ImageChildException("DicomFlipExceptionOnFrameIndex" + i, ecp);
            }
        }
    }

    public override void Fill(byte aValue)
    {
        Exception ecp = null;
        ThrowIfDisposed();
        for (int i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].Fill(aValue);
            }
            catch (Exception e)
            {
                ecp = e;
                throw new ImageChildException("DicomRotateExceptionOnFrameIndex" + i, ecp);
            }
        }
    }

    public override void Flatten()
    {
        Exception ecp = null;
        ThrowIfDisposed();
        for (int i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].Flatten();
            }
            catch (Exception e)
            {
                ecp = e;
                throw new ImageChildException("DicomRotateExceptionOnFrameIndex" + i, ecp);
            }
        }
    }

    public override void SetBrightness(double aValue)
    {
        // Passes -1 as the frame number, which each frame receives unchanged.
        SetBrightness(aValue, -1);
    }

    public override void SetBrightness(double aValue, int aFrameNo)
    {
        Exception ecp = null;
        ThrowIfDisposed();

        for (int i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                // aFrameNo is forwarded to every frame rather than used to pick one here.
                GetFrames()[i].SetBrightness(aValue, aFrameNo);
            }
            catch (Exception e)
            {
                ecp = e;
                throw new ImageChildException("DicomRotateExceptionOnFrameIndex" + i, ecp);
            }
        }
    }

    public override void Clip(int aLeft, int aTop, int aRight, int aBottom)
    {
        Exception ecp = null;
        ThrowIfDisposed();

        for (int i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].Clip(aLeft, aTop, aRight, aBottom);
            }
            catch (Exception e)
            {
                ecp = e;
                throw new ImageChildException("DicomSetColorExceptionOnFrameIndex" + i, ecp);
            }
        }
    }

    public override void SetThreshold(int aThreshold)
    {
        Exception ecp = null;
        ThrowIfDisposed();

        for (int i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].SetThreshold(aThreshold);
            }
            catch (Exception e)
            {
                ecp = e;
                throw new ImageChildException("DicomThresholdExceptionOnFrameIndex" + i, ecp);
            }
        }
    }

    public override void SetGamma(float aGamma)
    {
        Exception ecp = null;
        ThrowIfDisposed();

        for (int i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].SetGamma(aGamma);
            }
            catch (Exception e)
            {
                ecp = e;
                throw new ImageChildException("DicomGammaExceptionOnFrameIndex" + i, ecp);
            }
        }
    }

    public override void SetColorBalance(float aRed, float aGreen, float aBlue)
    {
        Exception ecp = null;
        ThrowIfDisposed();

        for (int i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].SetColorBalance(aRed, aGreen, aBlue);
            }
            catch (Exception e)
            {
                ecp = e;
                throw new ImageChildException("DicomColorBalanceExceptionOnFrameIndex" + i, ecp);
            }
        }
    }

    public override void ApplyMask(Bounds2 aRect, MaskSource aMask)
    {
        Exception ecp = null;
        ThrowIfDisposed();

        for (int i = 0; i < GetFrames().Length; i++)
        {
            try
            {
                GetFrames()[i].ApplyMask(aRect, aMask);
            }
            catch (Exception e)
            {
                ecp = e;
                throw new ImageChildException("DicomColorBalanceExceptionOnFrameIndex" + i, ecp);
            }
        }
    }

    public override void SetColorBalance(float aValue)
    {
        // One value is applied to all three channels, so SetColorBalance(0.8f) acts like
        // SetColorBalance(0.8f, 0.8f, 0.8f).
        SetColorBalance(aValue, aValue, aValue);
    }

    public override void SetChannel(int aIndex, byte aValue, int aMode)
    {
        foreach (DicomFrame aFrame in GetFrames())
            aFrame.SetChannelValue(aIndex, aValue, aMode);
    }

    public override void SetAlphaValue(int aIndex)
    {
        foreach (DicomFrame aFrame in GetFrames())
            aFrame.SetFrameAlpha(aIndex);
    }

    protected override void WriteRegion(Bounds2 aRect, int[] aPixels)
    {
        ThrowIfDisposed();

        // Pixel writes reach the active frame only.
        GetActiveFrame().WritePixels(aRect, aPixels);
    }

    protected override void Dispose()
    {
        // Frames are disposed before the reader, then the base; null entries in the array are
        // skipped.
        if (frames != null)
            foreach (IDisposable aFrame in frames)
                if (aFrame != null)
                    aFrame.Dispose();

        reader.Dispose();

        base.Dispose();
    }

    private void CreateObjects(ReadOptions aParameters)
    {
        // A missing stream is reported under the constructor's parameter name aData.
        if (GetData().GetStream() == null) throw new System.ArgumentNullException("aData");

        // The reader is built only when none exists. It is loaded with the options and
        // decompressed before rows, columns and frame count are read from it.
        if (reader == null)
        {
            reader = new ImageReader(GetData().GetStream());
            reader.Load(aParameters);
            reader.Decompress();
        }

        height = GetReader().GetRows();
        width = GetReader().GetColumns();

        // A frame count of zero or less still yields one frame, so frames[0] below exists.
        int iNumberOfFrames = 1;
        if (reader.GetFrameCount() > 0)
            iNumberOfFrames = reader.GetFrameCount();

        frames = new DicomFrame[iNumberOfFrames];
        // Every frame gets its index and the same options as the image.
        for (int i = 0; i < iNumberOfFrames; i++)
            frames[i] = new DicomFrame(this, i, aParameters);

        activeFrame = frames[0];
    }

    /// <summary>
    /// Exposes the active frame to the base class, looking it up afresh on each call, so
    /// SetActiveFrame changes where calls go. The process calls check for disposal; IsLoaded and
    /// GetHeader do not.
    /// </summary>
    private sealed class FrameProxy : IFrameHost, IFrameSource
    {
        private readonly CompositeImage _self;

        public FrameProxy(CompositeImage aself)
        {
            _self = aself;
        }
        public bool IsLoaded
        {
            get
            {
                return _self.GetActiveFrame().IsLoaded;
            }
        }
        public Header GetHeader()
        {
            return _self.GetActiveFrame().GetHeader();
        }
        public void Process(Bounds2 aBounds, Context aContext)
        {
            _self.ThrowIfDisposed();
            _self.GetActiveFrame().Process(aBounds, aContext);
        }
        public void ProcessWith(Bounds2 aBounds, Header aHeader, FrameArgs aArgs)
        {
            _self.ThrowIfDisposed();
            _self.GetActiveFrame().ProcessWith(aBounds, aHeader, aArgs);
        }
    }
}
