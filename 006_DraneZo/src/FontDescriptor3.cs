/*
 * Bundles the font settings for one use: an RgbaColor-typed base value, a synthetic flag, regular
 * and bold faces, and a fallback descriptor. Every setter that takes a reference rejects null
 * through ValidationHelpers. The plain getters return their field as is, null included. The
 * accessors that read through a face or the fallback throw InvalidOperationException while that
 * field is null.
 */
using System;
using System.Drawing;

internal class FontDescriptor3 {
    /// <summary>
    /// Holds an RgbaColor value. It stays null until SetBaseFont or a subclass assigns it.
    /// </summary>
    protected RgbaColor baseFont;
    protected bool isSynthetic;
    protected FontSpec regularFace;
    protected FontSpec boldFace;
    /// <summary>
    /// Supplies the native face, name, size and style returned by the GetFallback accessors.
    /// </summary>
    protected FontDescriptor fallbackFont;

    public virtual RgbaColor GetBaseFont() {
        return baseFont;
    }

    public virtual void SetBaseFont(RgbaColor value) {
        ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1580696711));
        baseFont = value;
    }

    public virtual bool IsSynthetic() {
        return isSynthetic;
    }

    public virtual void SetSynthetic(bool value) {
        isSynthetic = value;
    }

    public virtual FontSpec GetRegularFace() {
        return regularFace;
    }

    public virtual void SetRegularFace(FontSpec value) {
        ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1580697201));
        regularFace = value;
    }

    /// <summary>
    /// Fails fast with InvalidOperationException when no regular face is set, instead of hitting a
    /// null reference on regularFace.
    /// </summary>
    public virtual string GetRegularFaceName() {
        if (regularFace == null) {
            throw new InvalidOperationException(StringDecoder2.GetString(1579505286));
        }

        return regularFace.GetName();
    }

    public virtual FontStyle GetRegularStyle() {
        if (regularFace == null) {
            throw new InvalidOperationException(StringDecoder2.GetString(1579505286));
        }

        return regularFace.GetStyle();
    }

    public virtual FontSpec GetBoldFace() {
        return boldFace;
    }

    public virtual void SetBoldFace(FontSpec value) {
        ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1579505314));
        boldFace = value;
    }

    /// <summary>
    /// Uses the same guard as the regular-face accessors, but checks boldFace.
    /// </summary>
    public virtual FontStyle GetBoldStyle() {
        if (boldFace == null) {
            throw new InvalidOperationException(StringDecoder2.GetString(1579503945));
        }

        return boldFace.GetStyle();
    }

    /// <summary>
    /// Returns the fallback descriptor's native font rather than a stored FontSpec field.
    /// </summary>
    public virtual FontSpec GetFallbackFace() {
        if (fallbackFont == null) {
            throw new InvalidOperationException(StringDecoder2.GetString(1579503970));
        }

        return fallbackFont.GetNativeFont();
    }

    public virtual string GetFallbackFaceName() {
        if (fallbackFont == null) {
            throw new InvalidOperationException(StringDecoder2.GetString(1579503970));
        }

        return fallbackFont.GetFontName();
    }

    public virtual float GetFallbackSize() {
        if (fallbackFont == null) {
            throw new InvalidOperationException(StringDecoder2.GetString(1579503970));
        }

        return fallbackFont.GetFontSize();
    }

    public virtual FontStyle GetFallbackStyle() {
        if (fallbackFont == null) {
            throw new InvalidOperationException(StringDecoder2.GetString(1579503970));
        }

        return fallbackFont.GetFontStyle();
    }

    /// <summary>
    /// Unlike the derived fallback accessors, this returns null instead of throwing when no
    /// fallback is set.
    /// </summary>
    public virtual FontDescriptor GetFallbackFont() {
        return fallbackFont;
    }

    public virtual void SetFallbackFont(FontDescriptor value) {
        ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1579503875));
        fallbackFont = value;
    }
}
