internal sealed partial class ByteSizeCalculator : StreamReaderBase {
    /// <summary>
    /// Reads one number from the stream into value as the context directs. Scaled mode uses the
    /// context's stride. Typed mode uses the filter to choose 32- or 64-bit and fixed or floating
    /// format. Any other mode or filter leaves value unchanged.
    /// </summary>
    public override void Flush() {
        if (GetContext().GetMode() == aatf.Scaled) {
            this.value = ReaderStream.ReadScaled(GetStream(), GetContext().GetStride());
            return;
        }
        if (GetContext().GetMode() == aatf.Typed) {
            if (PairMode.Fixed32 == GetContext().GetFilter()) {
                this.value = ReaderStream.ReadFixed(GetStream(), 32);
                return;
            }
            if (PairMode.Fixed64 == GetContext().GetFilter()) {
                this.value = ReaderStream.ReadFixed(GetStream(), 64);
                return;
            }
            if (GetContext().GetFilter() == PairMode.Float32) {
                this.value = ReaderStream.ReadFloat(GetStream(), 32);
                return;
            }
            if (PairMode.Float64 == GetContext().GetFilter()) {
                this.value = ReaderStream.ReadFloat(GetStream(), 64);
                return;
            }
        }
    }

    /// <summary>
    /// Stride is divided by 8, so a stride of 24 gives 3 and 12 gives 1 through integer division.
    /// Mode is not checked for Typed here, and any filter other than Fixed32, Fixed64 or Float32
    /// falls through to 8.
    /// </summary>
    public override int ReadCount() {
        if (GetContext().GetMode() == aatf.Scaled) {
            return GetContext().GetStride() / 8;
        }
        PairMode mode = GetContext().GetFilter();
        if (mode == PairMode.Fixed32) {
            return GetFixed32Size();
        }
        if (mode == PairMode.Fixed64) {
            return GetFixed64Size();
        }
        if (mode == PairMode.Float32) {
            return GetFloat32Size();
        }
        return GetFloat64Size();
    }

    public double GetComputedValue() {
        // Holds whatever the last Flush read, or 0 if Flush never stored anything.
        return this.value;
    }

    public static int MeasureSize(RenderSettings3 settings) {
        System.IO.Stream stream = null;
        // A null stream is enough because ReadCount works from the context alone and never reads
        // the stream.
        return new ByteSizeCalculator(stream, settings, false).ReadCount();
    }

    private static int GetFixed32Size() {
        return 4;
    }

    private static int GetFixed64Size() {
        return 8;
    }

    private static int GetFloat32Size() {
        return 4;
    }

    private static int GetFloat64Size() {
        return 8;
    }

    private double value;
}
