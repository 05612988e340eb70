/*
 * Keeps drawing state: an id, a stroke flag, a resolution defaulting to 300, a mode with its
 * chosen provider, and providers stored per id. SetMatrix picks the provider for a mode through
 * GetFontByMatrix. SetDashArray parses a byte blob into a bitmap stored under the current id and
 * switches the mode to Image, which GetFontByMatrix later reads back. The removal methods drop
 * entries, and drop the provider too when it matches.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal class ImageBuffer2 : IGraphicsState {
    int _default_dpi;
    /// <summary>
    /// Selects the feMap entry that SetFillFlag, SetDashArray, ResetState and GetFontByMatrix work
    /// on; GetRenderMode returns it.
    /// </summary>
    int _currentId;
    bool _needStr;
    BaseDescriptorProvider _font;
    jqx _mode;
    IDictionary<int, BaseDescriptorProvider> feMap = new Dictionary<int, BaseDescriptorProvider>();
    internal ImageBuffer2() {
        initialise();
    }
    private void initialise() {
        _default_dpi = 300;
        _font = new FallbackBuilder();
        _mode = jqx.Ft_bitmap;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetLineWidth(int value) {
        if (_font != null) {
            _font.SetLineWidth(value);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual bool GetStrokeFlag() {
        return _needStr;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual void __n72b11a66adcc55eb7e43cedb(bool value) {
        _needStr = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetFillFlag(bool value) {
        // Ignored when no entry exists for the current id.
        if (feMap.ContainsKey(_currentId) == true) {
            feMap[_currentId].__ned71592a386cd18d57d00598(value);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual int GetRenderMode() {
        return _currentId;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual void __ndcf7ad72dfbede3b6fb46088(int value) {
        _currentId = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual BaseDescriptorProvider GetFont() {
        return _font;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetFont(BaseDescriptorProvider value) {
        _font = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual int GetFontSize() {
        return _default_dpi;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual void __nf9cf771b2f79b9e93e5fcca7(int value) {
        _default_dpi = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual jqx GetMatrix() {
        return _mode;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual void SetMatrix(jqx value) {
        // The provider is chosen before _mode changes, so the Format case compares against the
        // previous mode.
        _font = GetFontByMatrix(value);
        _mode = value;
    }
    /// <summary>
    /// totalread counts an eight-byte header: a hint byte, three skipped bytes, then height and
    /// width. A hint of 20 adds two resolution values, and all remaining bytes are taken as bitmap
    /// rows.
    /// </summary>
    public virtual void SetDashArray(byte[] bits) {
        if (bits == null) {
            return;
        }
        BigEndianReader reader = new BigEndianReader(new MemoryStream(bits));
        int compress_hint = reader.beej() & 0xFF;
        reader.beej();
        reader.beej();
        reader.beej();
        int height = reader.beee();
        int width = reader.beee();
        int totalread = 8;
        int hdpi = _default_dpi;
        int vdpi = _default_dpi;
        if (compress_hint == 20) {
            hdpi = reader.beee();
            vdpi = reader.beee();
            totalread += 4;
        }
        byte[] buffer = reader.beek(bits.Length - totalread);
        // Rows are padded to whole bytes: width 10 gives rowBytes 2 and a width of 16.
        int rowBytes = width / 8;
        if (rowBytes * 8 < width) {
            rowBytes += 1;
        }
        width = rowBytes * 8;
        // A short buffer is zero-padded to width × height / 8 bytes, for example 6 bytes for 16 ×
        // 3.
        if (buffer.Length < (width * height) / 8) {
            byte[] nb = new byte[(width * height) / 8];
            System.Array.Copy(buffer, nb, buffer.Length);
            buffer = nb;
        }
        if (compress_hint == 20) {
            // Resolutions other than 300 are rescaled by RowTransforms.chcd with ratio 300 / dpi,
            // so 600 dpi gives 0.5. The chunk keeps the width and height computed above.
            if ((hdpi != 300) || (vdpi != 300)) {
                float ratewidth = 300f / hdpi;
                float rateheight = 300f / vdpi;
                buffer = RowTransforms.chcd(buffer, width, height, ratewidth, rateheight);
            }
        }
        abdn imageChunk = new abdn(_currentId, width, height, buffer);
        // Replaces any earlier image for the same id. _font isn't touched, and
        // GetFontByMatrix(jqx.Image) is what reads this entry.
        if (feMap.ContainsKey(_currentId) == true) {
            feMap[_currentId] = imageChunk;
        } else {
            feMap.Add(_currentId, imageChunk);
        }
        _mode = jqx.Image;
    }
    public virtual void SetScale(float off_x, float off_y) {
        if (_font != null) {
            _font.__n9b6eda762fdfed79b727b88a(new PointF(off_x, off_y));
        }
    }
    public virtual void SaveState() {
        feMap.Clear();
        _font = null;
    }
    public virtual void ResetState() {
        feMap.Remove(_currentId);
        // _font is cleared only when its own id, from __nfaa78e8e3af448925e95a202, equals the
        // current id.
        if (_font != null && _font.__nfaa78e8e3af448925e95a202() == _currentId) {
            _font = null;
        }
    }
    public virtual void __n64a00ac53a9e4edac43ba8d0() {
        IList<int> lk;
        var keys = feMap.Keys;
        // Keys are collected first because removing from a Dictionary while enumerating its Keys
        // throws InvalidOperationException.
        lk = new List<int>(feMap.Count);
        foreach (var key in keys) {
            BaseDescriptorProvider image = feMap[key];
            if (image.__n8f8fd632eca9d8fd48403b30() == true) {
                lk.Add(key);
            }
        }
        foreach (int k in lk) {
            feMap.Remove(k);
        }
        if (_font != null && _font.__n8f8fd632eca9d8fd48403b30() == true) {
            _font = null;
        }
    }
    public virtual IDictionary<int, BaseDescriptorProvider> GetFontMap() {
        return feMap;
    }
    public virtual BaseDescriptorProvider GetFontByIndex(int key) {
        if (feMap.ContainsKey(key) == true) {
            return feMap[key];
        }
        return null;
    }
    public virtual BaseDescriptorProvider GetFontByMatrix(jqx mode) {
        BaseDescriptorProvider b = null;
        // Ft_bitmap and Ft_polyline return a new FallbackBuilder without the stroke flag. The
        // other modes get the flag copied only when a provider is found.
        if (mode.Equals(jqx.Ft_bitmap)) {
            b = new FallbackBuilder();
        } else if (mode.Equals(jqx.Ft_polyline)) {
            b = new FallbackBuilder(true);
        } else {
            switch (mode) {
                case jqx.Ft_glyph:
                    b = PresetFactory.Create(_currentId);
                    break;
                case jqx.Ft_stroke:
                    b = fwl.bpsi(_currentId);
                    break;
                case jqx.Image:
                    // Throws KeyNotFoundException when no image was stored for the current id.
                    b = feMap[_currentId];
                    break;
                case jqx.Format:
                    // Format reuses the current provider, first rebuilding it from _mode when
                    // _mode is something else.
                    if (!_mode.Equals(jqx.Format)) {
                        _font = GetFontByMatrix(_mode);
                    }
                    b = _font;
                    break;
                default:
                    break;
            }
            if (b == null) {
                b = new FallbackBuilder();
            } else {
                b.__n72b11a66adcc55eb7e43cedb(_needStr);
            }
        }
        return b;
    }
    public virtual ColorValue __n62cebc2378ebdd8a48b2c45d(ColorValue source) {
        // Needs a non-null _font, which SaveState and the removal methods can clear.
        _font.__nf67fe3b98dbed5a00d7669c3(source);
        return this._font.__n50eda80031dd2865c3b391c9();
    }
}
