/// <summary>
/// A set of encoder options. The constructor fills in baseline defaults and then adjusts the
/// filter, noise-shaping, preprocessing and segment settings to suit the chosen mode. Validate
/// checks every ranged field and throws a DecoderException naming the first value that is out of
/// range. Every numeric value set by the constructor lies inside the ranges that Validate enforces.
/// </summary>
internal struct RenderSettings9 {
    public bool AlphaFiltering;
    public int AlphaCompression;
    public int AlphaQuality;
    public bool AutoFilter;
    public bool Exact;
    public int FilterSharpness;
    public int FilterStrength;
    public bool FilterType;
    public ImageKind ImageHint;
    public bool Lossless;
    public int Method;
    public int NearLossless;
    public int[] Padding;
    public int PartitionLimit;
    public int Partitions;
    public int Pass;
    public int Preprocessing;
    public float Quality;
    public int Segments;
    public bool ShowCompressed;
    public int SnsStrength;
    public float TargetPsnr;
    public int TargetSize;
    public bool UseSharpYuv;
    /// <summary>
    /// The baseline values are all assigned first so the struct is fully initialized; the switch
    /// then overrides only some of them, and any mode not listed keeps the baseline.
    /// </summary>
    public RenderSettings9(AlphaMode mode) {
        AlphaFiltering = true;
        AlphaCompression = 1;
        AlphaQuality = 100;
        AutoFilter = false;
        Exact = false;
        FilterSharpness = 0;
        FilterStrength = 60;
        FilterType = true;
        ImageHint = ImageKind.Default;
        Lossless = false;
        Method = 4;
        NearLossless = 100;
        // Four zeroed entries.
        Padding = new int[4];
        PartitionLimit = 0;
        Partitions = 0;
        Pass = 1;
        Preprocessing = 0;
        Quality = 80f;
        Segments = 4;
        ShowCompressed = false;
        SnsStrength = 50;
        TargetPsnr = 0f;
        TargetSize = 0;
        UseSharpYuv = false;
        switch (mode) {
        case AlphaMode.Picture:
            SnsStrength = 80;
            FilterSharpness = 4;
            FilterStrength = 35;
            // Preprocessing is still 0 at this point, so clearing bit value 2 leaves it at 0; only
            // Photo sets that bit, which makes Preprocessing 2.
            Preprocessing &= ~2;
            break;
        case AlphaMode.Photo:
            SnsStrength = 80;
            FilterSharpness = 3;
            FilterStrength = 30;
            Preprocessing |= 2;
            break;
        case AlphaMode.Drawing:
            // Drawing does not touch Preprocessing, so it keeps the baseline value of 0.
            SnsStrength = 25;
            FilterSharpness = 6;
            FilterStrength = 10;
            break;
        case AlphaMode.Icon:
            SnsStrength = 0;
            FilterStrength = 0;
            Preprocessing &= ~2;
            break;
        case AlphaMode.Text:
            SnsStrength = 0;
            FilterStrength = 0;
            Preprocessing &= ~2;
            // Text is the only mode that lowers Segments, from 4 to 2.
            Segments = 2;
            break;
        }
    }
    /// <summary>
    /// The fields are checked one after another and the first failure throws, so only one bad field
    /// is reported per call even when several are out of range.
    /// </summary>
    public void Validate() {
        if (Quality < 0f || Quality > 100f) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580342882), Quality));
        }
        // TargetSize and TargetPsnr only need to be non-negative; 0 passes.
        if (TargetSize < 0) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580342832), TargetSize));
        }
        if (TargetPsnr < 0f) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580342916), TargetPsnr));
        }
        if (Method < 0 || Method > 6) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580341592), Method));
        }
        if (Segments < 1 || Segments > 4) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580341549), Segments));
        }
        if (SnsStrength < 0 || SnsStrength > 100) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580341728), SnsStrength));
        }
        if (FilterStrength < 0 || FilterStrength > 100) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580341682), FilterStrength));
        }
        // Sharpness is limited to 0..7, which is narrower than the 0..100 strength ranges.
        if (FilterSharpness < 0 || FilterSharpness > 7) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580341273), FilterSharpness));
        }
        // Pass must be at least 1, so a value of 0 is rejected.
        if (Pass < 1 || Pass > 10) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580341477), Pass));
        }
        if (Preprocessing < 0 || Preprocessing > 7) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580341439), Preprocessing));
        }
        if (Partitions < 0 || Partitions > 3) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580342025), Partitions));
        }
        if (PartitionLimit < 0 || PartitionLimit > 100) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580342238), PartitionLimit));
        }
        // Only a lower bound is checked here; any non-negative compression value is accepted.
        if (AlphaCompression < 0) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580342181), AlphaCompression));
        }
        if (AlphaQuality < 0 || AlphaQuality > 100) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580341877), AlphaQuality));
        }
        if (NearLossless < 0 || NearLossless > 100) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580341958), NearLossless));
        }
        // The hint is checked by its ordinal value, which must be below 4.
        if ((int)ImageHint >= 4) {
            throw new DecoderException(string.Format(StringDecoder2.GetString(1580341907), ImageHint));
        }
    }
}
