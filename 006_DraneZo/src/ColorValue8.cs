/// <summary>
/// Stores a color as three float channels plus a kind, an optional shade and a transparency flag.
/// Each constructor keeps a channel only if its argument passes a range check. Channels the check
/// rejects stay 0. Clone rebuilds the color through the float constructor, and Equals compares by
/// kind, using the shade for Pattern colors and the channels for all other kinds.
/// </summary>
internal sealed class ColorValue8
{
    /// <summary>
    /// Channel values start at 0 and stay 0 when a constructor argument falls outside the accepted
    /// range.
    /// </summary>
    private float _red;

    private float _green;

    private float _blue;

    private PixelFormat3 _kind;

    /// <summary>
    /// Compared by Equals only when the kind is Pattern; it may be null, and Clone copies it only
    /// when it is set.
    /// </summary>
    private ShapeBase4 _shade;

    private bool _transparent;

    public ColorValue8()
    {
        SetDefaults();
    }

    /// <summary>
    /// Each channel is copied only when it lies in 0..255; for example, (300, 10, -1) gives red 0,
    /// green 10 and blue 0.
    /// </summary>
    public ColorValue8(short red, short green, short blue)
    {
        SetDefaults();
        if (red > -1)
        {
            if (red < 256)
            {
                _red = red;
            }
        }

        if (green > -1 && green < 256)
        {
            _green = green;
        }

        if (blue > -1 && blue < 256)
        {
            _blue = blue;
        }
    }

    public ColorValue8(int red, int green, int blue)
    {
        SetDefaults();
        if (red > -1)
        {
            if (red < 256)
            {
                _red = red;
            }
        }

        if (green > -1 && green < 256)
        {
            _green = green;
        }

        if (blue > -1 && blue < 256)
        {
            _blue = blue;
        }
    }

    /// <summary>
    /// The bounds are exclusive, so fractional values such as -0.5 or 255.5 pass the check, while
    /// -1 and 256 leave the channel at 0.
    /// </summary>
    public ColorValue8(float red, float green, float blue)
    {
        SetDefaults();
        if (red > -1f)
        {
            if (red < 256f)
            {
                _red = red;
            }
        }

        if (green > -1f && green < 256f)
        {
            _green = green;
        }

        if (blue > -1f && blue < 256f)
        {
            _blue = blue;
        }
    }

    /// <summary>
    /// Resets only the kind; the channels, shade and transparency keep their field defaults of 0,
    /// null and false.
    /// </summary>
    private void SetDefaults()
    {
        _kind = default(PixelFormat3);
    }

    public float GetRed()
    {
        return _red;
    }

    /// <summary>
    /// The setters store values without the range check that the constructors apply.
    /// </summary>
    public void SetRed(float red)
    {
        _red = red;
    }

    public float GetGreen()
    {
        return _green;
    }

    public void SetGreen(float green)
    {
        _green = green;
    }

    public float GetBlue()
    {
        return _blue;
    }

    public void SetBlue(float blue)
    {
        _blue = blue;
    }

    public PixelFormat3 GetKind()
    {
        return _kind;
    }

    public void SetKind(PixelFormat3 kind)
    {
        _kind = kind;
    }

    public ShapeBase4 GetShade()
    {
        return _shade;
    }

    public void SetShade(ShapeBase4 shade)
    {
        _shade = shade;
    }

    public bool IsTransparent()
    {
        return _transparent;
    }

    public void SetTransparent(bool transparent)
    {
        _transparent = transparent;
    }

    /// <summary>
    /// Channels pass through the float constructor, so a channel set outside (-1, 256) through a
    /// setter comes out as 0 in the copy; the shade is copied through its own Clone.
    /// </summary>
    public object Clone()
    {
        ColorValue8 copy = new ColorValue8(_red, _green, _blue);
        copy.SetKind(_kind);
        copy._transparent = _transparent;
        if (_shade != null)
        {
            copy.SetShade((ShapeBase4)_shade.Clone());
        }
        return copy;
    }

    /// <summary>
    /// Colors of different kinds never match. Two Pattern colors match only when they hold the same
    /// shade instance, and their channels and transparency are ignored. Colors of any other kind
    /// match on equal channels and transparency, and their shade is ignored.
    /// </summary>
    public override bool Equals(object obj)
    {
        ColorValue8 other = obj as ColorValue8;
        if (other == null)
        {
            return false;
        }

        if (_kind.Equals(other.GetKind()))
        {
            if (_kind.Equals(PixelFormat3.Pattern))
            {
                if (_shade == other.GetShade())
                {
                    return true;
                }
            }
            else if (_red == other.GetRed() && _green == other.GetGreen() &&
                     _blue == other.GetBlue() && _transparent == other._transparent)
            {
                return true;
            }
        }

        return false;
    }
}
