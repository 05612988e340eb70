using System;

internal sealed class RenderState2
{
    private bool _hasFlag;
    private LineDashPattern _lineDash;
    private byte _lineCap;
    private BlendMode _blendMode;
    private byte _renderMode;
    private byte _textRise;
    private FontResource _font;
    private int _matrixIndex;
    private int _clipDepth;
    private byte _stateFlags;
    private readonly byte[] _opacities = new byte[16];
    private readonly byte[] _colorBytes = new byte[4];
    private readonly FontResource[] _fonts = new FontResource[16];

    public RenderState2()
    {
    }

    /// <summary>
    /// The three arrays are copied element by element, so the new state owns separate arrays. The
    /// fonts in them, _font and _lineDash are carried over as the same values.
    /// </summary>
    public RenderState2(RenderState2 copy)
    {
        _hasFlag = copy._hasFlag;
        _lineDash = copy._lineDash;
        _lineCap = copy._lineCap;
        _blendMode = copy._blendMode;
        _renderMode = copy._renderMode;
        _textRise = copy._textRise;
        Array.Copy(copy._opacities, _opacities, 16);
        Array.Copy(copy._colorBytes, _colorBytes, 4);
        _font = copy._font;
        Array.Copy(copy._fonts, _fonts, 16);
        _matrixIndex = copy._matrixIndex;
        _clipDepth = copy._clipDepth;
        _stateFlags = copy._stateFlags;
    }

    internal bool GetHasFlag()
    {
        return _hasFlag;
    }

    internal void SetHasFlag(bool value)
    {
        _hasFlag = value;
    }

    internal LineDashPattern GetLineDash()
    {
        return _lineDash;
    }

    internal void SetLineDash(LineDashPattern value)
    {
        _lineDash = value;
    }

    internal byte GetLineCap()
    {
        return _lineCap;
    }

    internal void SetLineCap(byte value)
    {
        _lineCap = value;
    }

    internal BlendMode GetBlendMode()
    {
        return _blendMode;
    }

    internal void SetBlendMode(BlendMode value)
    {
        _blendMode = value;
    }

    internal byte GetRenderMode()
    {
        return _renderMode;
    }

    internal void SetRenderMode(byte value)
    {
        _renderMode = value;
    }

    internal byte GetTextRise()
    {
        return _textRise;
    }

    internal void SetTextRise(byte value)
    {
        _textRise = value;
    }

    /// <summary>
    /// Returns the live 16-slot array, so writes through it change this state directly.
    /// </summary>
    internal byte[] GetOpacities()
    {
        return _opacities;
    }

    /// <summary>
    /// Returns the live 4-byte array; CopyColorBytes fills it from another state.
    /// </summary>
    internal byte[] GetColorBytes()
    {
        return _colorBytes;
    }

    internal FontResource GetFont()
    {
        return _font;
    }

    internal void SetFont(FontResource value)
    {
        _font = value;
    }

    internal FontResource[] GetFonts()
    {
        return _fonts;
    }

    internal int GetMatrixIndex()
    {
        return _matrixIndex;
    }

    internal void SetMatrixIndex(int value)
    {
        _matrixIndex = value;
    }

    internal int GetClipDepth()
    {
        return _clipDepth;
    }

    internal void SetClipDepth(int value)
    {
        _clipDepth = value;
    }

    internal byte GetStateFlags()
    {
        return _stateFlags;
    }

    internal void SetStateFlags(byte value)
    {
        _stateFlags = value;
    }

    /// <summary>
    /// pos must be 0 to 15; anything else throws IndexOutOfRangeException.
    /// </summary>
    public void SetOpacity(int pos, byte value)
    {
        _opacities[pos] = value;
    }

    public void CopyColorBytes(RenderState2 value)
    {
        Array.Copy(value.GetColorBytes(), _colorBytes, 4);
    }

    public void ReverseColorBytes(int pos)
    {
        PixelMath.SetPosToArray(_colorBytes, pos, 0);
    }

    /// <summary>
    /// pos must be 0 to 15, the size of the font array.
    /// </summary>
    public void SetFontAt(int pos, FontResource value)
    {
        _fonts[pos] = value;
    }
}
