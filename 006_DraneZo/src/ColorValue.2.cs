/// <summary>
/// Holds an RGB triple with a BuilderKind color space (None at construction), an optional yol
/// pattern and an enabled flag. The constructors range-check each component, but the plain setters
/// do not. Clone copies all state and clones the pattern through its own method. Equals uses the
/// shared color space to decide which fields to compare.
/// </summary>
internal sealed class ColorValue
{
    public ColorValue()
    {
        Initialize();
    }
    public ColorValue(short red, short green, short blue)
    {
        Initialize();

        // Each component is kept only if it is above -1 and below 256; otherwise it stays 0 from
        // the field default, so new ColorValue(300, 10, 20) yields red 0, green 10, blue 20.
        if ((red > -1) && (red < 256))
        {
            this.red = red;
        }

        if ((green > -1) && (green < 256))
        {
            this.green = green;
        }

        if ((blue > -1) && (blue < 256))
        {
            this.blue = blue;
        }
    }
    public ColorValue(int red, int green, int blue)
    {
        Initialize();

        if ((red > -1) && (red < 256))
        {
            this.red = red;
        }

        if ((green > -1) && (green < 256))
        {
            this.green = green;
        }

        if ((blue > -1) && (blue < 256))
        {
            this.blue = blue;
        }
    }
    /// <summary>
    /// For floats the same test admits fractions, so -0.5 and 255.9 are both stored unchanged.
    /// </summary>
    public ColorValue(float red, float green, float blue)
    {
        Initialize();

        if ((red > -1) && (red < 256))
        {
            this.red = red;
        }

        if ((green > -1) && (green < 256))
        {
            this.green = green;
        }

        if ((blue > -1) && (blue < 256))
        {
            this.blue = blue;
        }
    }

    private void Initialize()
    {
        colorSpace = BuilderKind.None;
    }

    private float red;

    private float green;

    private float blue;

    private BuilderKind colorSpace;
    public float GetRed()
    {
        return this.red;
    }

    /// <summary>
    /// Setters store any value without the range test, and Clone passes the value through the float
    /// constructor, so a red of 300 set here becomes 0 in a copy.
    /// </summary>
    public void SetRed(float value)
    {
        this.red = value;
    }

    public float GetGreen()
    {
        return this.green;
    }

    public void SetGreen(float value)
    {
        this.green = value;
    }

    public float GetBlue()
    {
        return this.blue;
    }

    public void SetBlue(float value)
    {
        this.blue = value;
    }

    public BuilderKind GetColorSpace()
    {
        return this.colorSpace;
    }

    public void SetColorSpace(BuilderKind value)
    {
        this.colorSpace = value;
    }

    private yol pattern;

    public yol GetPattern()
    {
        return this.pattern;
    }

    public void SetPattern(yol value)
    {
        this.pattern = value;
    }

    private bool enabled;

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }


    public object Clone()
    {
        ColorValue result = new ColorValue(this.red, this.green, this.blue);

        result.SetColorSpace(this.colorSpace);

        result.enabled = this.enabled;

        if (this.pattern != null)
        {
            result.SetPattern((yol)this.pattern.__n38b6d3839ce4d60fbcb9c20a());
        }

        return result;
    }

    public override bool Equals(object obj)
    {
        ColorValue temp = obj as ColorValue;
        if (temp == null)
        {
            return false;
        }

        // Instances with different color spaces are never equal. For Solid only the pattern
        // reference is compared, and components and the enabled flag are ignored. Other spaces
        // compare all three components and enabled, but not the pattern.
        if (this.colorSpace.Equals(temp.GetColorSpace()))
        {
            if (this.colorSpace.Equals(BuilderKind.Solid))
            {
                if (this.pattern == temp.GetPattern())
                {
                    return true;
                }
            }
            else
            {
                if ((this.red == temp.GetRed()) && (this.green == temp.GetGreen()) && (this.blue == temp.GetBlue()))
                {
                    if (this.enabled == temp.enabled)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
}
