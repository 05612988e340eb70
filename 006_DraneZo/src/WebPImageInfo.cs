/*
 * Holds the header details of a WebP image: feature flags, canvas size, codec type, alpha
 * settings, animation frame parameters, raw data and encoding quality. Alongside plain accessors,
 * it packs and unpacks two header bytes, the feature flags and the alpha header. Packing builds
 * bool arrays that PixelMath.fynb turns into bytes; unpacking uses BitArray or shifts.
 * GetEffectiveQuality replaces an out-of-range quality with 80.
 */
using System.Collections;
using Aspose.Html.Drawing.WebP.Internal.Codec.Enums;

internal sealed class WebPImageInfo
{
    private bool isExtended;

    /// <summary>
    /// hasIccProfile, hasAlpha, hasExif, hasXmp and hasAnimation are the fields packed by
    /// GetFeatureFlags; isExtended is not part of that byte.
    /// </summary>
    private bool hasIccProfile;

    private bool hasAlpha;

    private bool hasExif;

    private bool hasXmp;

    private bool hasAnimation;

    private int width;

    private int height;

    private Vp8Type vp8Type;

    /// <summary>
    /// These three enum fields each fill two positions of the alpha header byte built by
    /// GetAlphaHeader.
    /// </summary>
    private hpw alphaPreprocessing;

    private abbb alphaFiltering;

    private xtv alphaCompression;

    private long dataPosition;

    private int offsetX;

    private int offsetY;

    private int frameWidth;

    private int frameHeight;

    private short loopCount;

    private int backgroundColor;

    private int frameDuration;

    private int blendMethod;

    private int disposeMethod;

    /// <summary>
    /// SetData stores the caller's array reference as is, so later changes to that array show
    /// through GetData.
    /// </summary>
    private byte[] data;

    private float quality;


    internal bool IsExtended()
    {
        return this.isExtended;
    }


    internal void SetIsExtended(bool value)
    {
        this.isExtended = value;
    }


    internal bool HasIccProfile()
    {
        return this.hasIccProfile;
    }


    internal void SetHasIccProfile(bool value)
    {
        this.hasIccProfile = value;
    }


    internal bool HasAlpha()
    {
        return this.hasAlpha;
    }


    internal void SetHasAlpha(bool value)
    {
        this.hasAlpha = value;
    }


    internal bool HasExif()
    {
        return this.hasExif;
    }


    internal void SetHasExif(bool value)
    {
        this.hasExif = value;
    }


    internal bool HasXmp()
    {
        return this.hasXmp;
    }


    internal void SetHasXmp(bool value)
    {
        this.hasXmp = value;
    }


    internal bool HasAnimation()
    {
        return this.hasAnimation;
    }


    internal void SetHasAnimation(bool value)
    {
        this.hasAnimation = value;
    }


    internal int GetWidth()
    {
        return this.width;
    }


    internal void SetWidth(int value)
    {
        this.width = value;
    }


    internal int GetHeight()
    {
        return this.height;
    }


    internal void SetHeight(int value)
    {
        this.height = value;
    }


    internal Vp8Type GetVp8Type()
    {
        return this.vp8Type;
    }


    internal void SetVp8Type(Vp8Type value)
    {
        this.vp8Type = value;
    }


    internal hpw GetAlphaPreprocessing()
    {
        return this.alphaPreprocessing;
    }


    internal void SetAlphaPreprocessing(hpw value)
    {
        this.alphaPreprocessing = value;
    }


    internal abbb GetAlphaFiltering()
    {
        return this.alphaFiltering;
    }


    internal void SetAlphaFiltering(abbb value)
    {
        this.alphaFiltering = value;
    }


    internal xtv GetAlphaCompression()
    {
        return this.alphaCompression;
    }


    internal void SetAlphaCompression(xtv value)
    {
        this.alphaCompression = value;
    }


    internal long GetDataPosition()
    {
        return this.dataPosition;
    }


    internal void SetDataPosition(long value)
    {
        this.dataPosition = value;
    }


    internal int GetOffsetX()
    {
        return this.offsetX;
    }


    internal void SetOffsetX(int value)
    {
        this.offsetX = value;
    }


    internal int GetOffsetY()
    {
        return this.offsetY;
    }


    internal void SetOffsetY(int value)
    {
        this.offsetY = value;
    }


    internal int GetFrameWidth()
    {
        return this.frameWidth;
    }


    internal void SetFrameWidth(int value)
    {
        this.frameWidth = value;
    }


    internal int GetFrameHeight()
    {
        return this.frameHeight;
    }


    internal void SetFrameHeight(int value)
    {
        this.frameHeight = value;
    }


    internal short GetLoopCount()
    {
        return this.loopCount;
    }


    internal void SetLoopCount(short value)
    {
        this.loopCount = value;
    }


    internal int GetBackgroundColor()
    {
        return this.backgroundColor;
    }


    internal void SetBackgroundColor(int value)
    {
        this.backgroundColor = value;
    }


    internal int GetFrameDuration()
    {
        return this.frameDuration;
    }


    internal void SetFrameDuration(int value)
    {
        this.frameDuration = value;
    }


    internal int GetBlendMethod()
    {
        return this.blendMethod;
    }


    internal void SetBlendMethod(int value)
    {
        this.blendMethod = value;
    }


    internal int GetDisposeMethod()
    {
        return this.disposeMethod;
    }


    internal void SetDisposeMethod(int value)
    {
        this.disposeMethod = value;
    }


    internal byte[] GetData()
    {
        return this.data;
    }


    internal void SetData(byte[] value)
    {
        this.data = value;
    }


    /// <summary>
    /// Places the flags at bool positions 1 through 5, leaving positions 0, 6 and 7 false. Which
    /// bit each position becomes in the returned byte depends on PixelMath.fynb.
    /// </summary>
    internal byte GetFeatureFlags()
    {
        bool[] flags = new bool[8];
        flags[1] = HasAnimation();
        flags[2] = HasXmp();
        flags[3] = HasExif();
        flags[4] = HasAlpha();
        flags[5] = HasIccProfile();
        return PixelMath.fynb(flags)[0];
    }


    /// <summary>
    /// BitArray index 0 is the least significant bit, so this reads bits 5, 3, 2 and 1 (masks 0x20,
    /// 0x08, 0x04, 0x02). Only those four flags are assigned, and the other fields keep their
    /// values.
    /// </summary>
    internal void SetFeatureFlags(byte value)
    {
        BitArray bitArray = new BitArray(new byte[1] { value });
        SetHasIccProfile(bitArray[5]);
        SetHasExif(bitArray[3]);
        SetHasXmp(bitArray[2]);
        SetHasAnimation(bitArray[1]);
    }


    /// <summary>
    /// Takes the two lowest bits of each enum value in turn. Preprocessing fills positions 5 and 4,
    /// filtering fills 3 and 2, and compression fills 1 and 0, with each value's bit 0 going to the
    /// higher position of its pair.
    /// </summary>
    internal byte GetAlphaHeader()
    {
        bool[] bits = new bool[8];
        BitArray bitArray = new BitArray(new int[1] { (int)GetAlphaPreprocessing() });
        bits[5] = bitArray[0];
        bits[4] = bitArray[1];
        bitArray = new BitArray(new int[1] { (int)GetAlphaFiltering() });
        bits[3] = bitArray[0];
        bits[2] = bitArray[1];
        bitArray = new BitArray(new int[1] { (int)GetAlphaCompression() });
        bits[1] = bitArray[0];
        bits[0] = bitArray[1];
        return PixelMath.fynb(bits)[0];
    }


    /// <summary>
    /// Reads filtering from bits 2 and 3 and compression from bits 0 and 1; preprocessing is not
    /// assigned. For example, 13 (binary 1101) gives filtering 3 and compression 1.
    /// </summary>
    internal void SetAlphaHeader(byte value)
    {
        SetAlphaFiltering((abbb)(value >> 2 & 3));
        SetAlphaCompression((xtv)(value & 3));
    }


    internal float GetQuality()
    {
        return this.quality;
    }


    internal void SetQuality(float value)
    {
        this.quality = value;
    }


    /// <summary>
    /// Accepts a quality in (0, 100] when extendedRange is true and in (0, 80] otherwise; anything
    /// else, including 0, negatives and NaN, yields 80. For example, 90 stays 90 with extendedRange
    /// and becomes 80 without it.
    /// </summary>
    public float GetEffectiveQuality(bool extendedRange)
    {
        if (extendedRange)
        {
            if (GetQuality() > 0f && GetQuality() <= 100f)
            {
                return GetQuality();
            }
            return 80f;
        }
        if (GetQuality() > 0f && GetQuality() <= 80f)
        {
            return GetQuality();
        }
        return 80f;
    }
}
