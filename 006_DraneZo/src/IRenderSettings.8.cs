/*
 * Raster rendering settings covering font, opacity, mode, text size, scale, colors, style,
 * pattern, origin, matrix, rotation, clip, size, encoding and palette.
 */
using System;
using System.Drawing;
using DraneZo;
using DraneZo.Facades;
interface IRenderSettings
{
    /// <summary>
    /// These getters have no setter here: GetFont, GetDefaultTextSize, GetBitsPerPixel,
    /// GetStyleCount, GetMatrix, GetStride, GetData, GetVersion and GetPaletteEntry.
    /// </summary>
    ITextState GetFont();
    global::System.Int32 GetOpacity();
    void SetOpacity(global::System.Int32 p0);
    global::System.Int32 GetMode();
    void SetMode(global::System.Int32 p0);
    global::System.Int32 GetDefaultTextSize();
    global::System.Int32 GetTextSize();
    void SetTextSize(global::System.Int32 p0);
    global::System.Single GetScaleX();
    void SetScaleX(global::System.Single p0);
    global::System.Single GetScaleY();
    void SetScaleY(global::System.Single p0);
    global::System.Int32 GetColorIndex();
    void SetColorIndex(global::System.Int32 p0);
    global::System.Int32 GetBackgroundIndex();
    void SetBackgroundIndex(global::System.Int32 p0);
    global::System.Int32 GetBitsPerPixel();
    global::System.Int32 GetStyle();
    void SetStyle(global::System.Int32 p0);
    global::System.Int32 GetStyleCount();
    global::System.Byte[] GetPattern();
    void SetPattern(global::System.Byte[] p0);
    global::System.Drawing.PointF GetOrigin();
    void SetOrigin(global::System.Drawing.PointF p0);
    kqq GetMatrix();
    global::System.Single GetRotation();
    void SetRotation(global::System.Single p0);
    /// <summary>
    /// SetClip takes an mde, but GetClipRegion returns an xdp, so a clip is not read back as the
    /// same type it was set with.
    /// </summary>
    void SetClip(mde p0);
    xdp GetClipRegion();
    global::System.Int32 MapColor(global::System.Int32 p0);
    /// <summary>
    /// This Encode returns nothing; the second overload adds an int and an ImageEncoding and
    /// returns an int.
    /// </summary>
    void Encode(global::System.Byte[] p0, global::System.Int32 p1, global::System.Boolean p2);
    global::System.Int32 Encode(global::System.Byte[] p0, global::System.Int32 p1, global::System.Int32 p2, ImageEncoding p3, global::System.Boolean p4);
    global::System.Int32 GetWidth();
    global::System.Int32 GetHeight();
    global::System.Int32 GetStride();
    void SetWidth(global::System.Int32 p0);
    void SetHeight(global::System.Int32 p0);
    global::System.Byte[] GetData();
    /// <summary>
    /// ToBytes comes in a one-flag form and a two-flag form.
    /// </summary>
    global::System.Byte[] ToBytes(global::System.Boolean p0);
    global::System.Byte[] ToBytes(global::System.Boolean p0, global::System.Boolean p1);
    global::System.Int32 GetVersion();
    /// <summary>
    /// SetTag stores any object and has no matching getter.
    /// </summary>
    void SetTag(global::System.Object p0);
    global::System.Int32 GetPaletteEntry(global::System.Int32 p0);
}
