/*
 * Holds a colour as three bytes, red, green and blue, set either directly or from a palette index
 * between 1 and 16. The components remain changeable through the setters after construction.
 * DescribeColor formats them into the single style entry that GetSheets exposes, and GetRules
 * always yields an empty array.
 */
using System;

/// <summary>
/// Represents a colour.
/// </summary>
internal sealed class ColorProperty : IStyleCatalog, IValueHolder
{
    /// <summary>
    /// Red component
    /// </summary>
    private byte red;

    /// <summary>
    /// Green component
    /// </summary>
    private byte green;

    /// <summary>
    /// Blue component
    /// </summary>
    private byte blue;

    #region Constructors

    /// <summary>
    /// Indices 1 to 8 use only 0 and 255 per component, 9 to 15 use 0 and 128, and 16 gives 192 for
    /// all three; for example index 9 yields (0, 0, 128). Any other index, including 0 and 17 to
    /// 255, matches no case, so every component keeps its default 0, the same result as index 1.
    /// </summary>
    internal ColorProperty(byte index)
    {
        byte colorIndex = index;

        switch (colorIndex)
        {
            case 1:
            {
                SetComponents(0, 0, 0);
                break;
            }

            case 2:
            {
                SetComponents(0, 0, 255);

                break;
            }

            case 3:
            {
                SetComponents(0, 255, 255);

                break;
            }

            case 4:
            {
                SetComponents(0, 255, 0);

                break;
            }

            case 5:
            {
                SetComponents(255, 0, 255);

                break;
            }

            case 6:
            {
                SetComponents(255, 0, 0);

                break;
            }

            case 7:
            {
                SetComponents(255, 255, 0);

                break;
            }

            case 8:
            {
                SetComponents(255, 255, 255);

                break;
            }

            case 9:
            {
                SetComponents(0, 0, 128);

                break;
            }

            case 10:
            {
                SetComponents(0, 128, 128);

                break;
            }

            case 11:
            {
                SetComponents(0, 128, 0);

                break;
            }

            case 12:
            {
                SetComponents(128, 0, 128);

                break;
            }

            case 13:
            {
                SetComponents(128, 0, 0);

                break;
            }

            case 14:
            {
                SetComponents(128, 128, 0);

                break;
            }

            case 15:
            {
                SetComponents(128, 128, 128);

                break;
            }

            case 16:
            {
                SetComponents(192, 192, 192);

                break;
            }
        }
    }

    internal ColorProperty(byte r, byte g, byte b)
    {
        // Takes the components as given; every byte value from 0 to 255 is a valid component, so
        // there is nothing to range-check.
        SetComponents(r, g, b);
    }

    #endregion

    private void SetComponents(byte r, byte g, byte b)
    {
        red = r;
        green = g;
        blue = b;
    }

    /// <summary>
    /// Gets the red component.
    /// </summary>
    /// <returns>A byte representing the red value of the colour.</returns>
    public byte GetRed()
    {
        ColorProperty color = this;
        return color.red;
    }

    /// <summary>
    /// Sets the red component.
    /// </summary>
    /// <param name="value">The new <code>byte</code> value.</param>
    public void SetRed(byte value)
    {
        red = value;
    }

    /// <summary>
    /// Gets the green component.
    /// </summary>
    /// <returns>A byte representing the green value of the colour.</returns>
    public byte GetGreen()
    {
        ColorProperty color = this;
        return color.green;
    }

    /// <summary>
    /// Sets the green component.
    /// </summary>
    /// <param name="value">The new <code>byte</code> value.</param>
    public void SetGreen(byte value)
    {
        green = value;
    }

    /// <summary>
    /// Gets the blue component.
    /// </summary>
    /// <returns>A byte representing the blue value of the colour.</returns>
    public byte GetBlue()
    {
        ColorProperty color = this;
        return color.blue;
    }

    /// <summary>
    /// Sets the blue component.
    /// </summary>
    /// <param name="value">The new <code>byte</code> value.</param>
    public void SetBlue(byte value)
    {
        blue = value;
    }

    public string DescribeColor()
    {
        // The format string from the string table receives red, green and blue as arguments 0, 1
        // and 2, read at call time, so earlier setter calls are reflected.
        return String.Format(StringTable5.Lookup(-844728243), GetRed(), GetGreen(), GetBlue());
    }

    public NameValuePair2[] GetSheets()
    {
        // One pair whose value is the current DescribeColor text; a new array is built on every
        // call.
        NameValuePair2[] sheets =
            {
                new NameValuePair2(StringTable5.Lookup(-844727135), DescribeColor())
            };
        return sheets;
    }

    public ChildNode2[] GetRules()
    {
        // Returns an empty array, never null, so callers can iterate without a check.
        return new ChildNode2[0];
    }
}
