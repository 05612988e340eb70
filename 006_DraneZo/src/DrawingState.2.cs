/*
 * Holds a mutable set of drawing values: a dash array, stroke and fill colours, line cap and join,
 * an int mode, a font name, two flags and several Single values, each behind a get/set pair. Most
 * accessor pairs reach a field whose name differs from theirs. Clone gives the copy its own dash
 * array, colour copies and font string. Equals compares every field, so two states are equal only
 * when all of them match.
 */
using System;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

internal sealed class DrawingState
{
    /// <summary>
    /// Field initializers run before this body, so ctmChanged starts true, the int mode at 5, both
    /// named transparencies at 1 and the font at "Helvetica". InitializeDefaults then sets both
    /// colours from (0, 0, 0) and cap and join to their enum defaults.
    /// </summary>
    public DrawingState()
    {
        InitializeDefaults();
    }

    // CTM = Current Transformation Matrix
    private bool ctmChanged = true;

    /// <summary>
    /// Stays null until SetDashArray is called. The setter stores the caller's array reference, so
    /// later edits to that array show through here, while Clone copies the elements.
    /// </summary>
    private Single[] dashArray;
    private Single dashPhase;
    private ColorValue strokingColor;
    private ColorValue nonStrokingColor;
    private bool overprint;

    private LineCapStyle lineCap;
    private LineJoinStyle lineJoin;
    private Single lineWidth;

    private Single miterLineLimit;
    /// <summary>
    /// Starts at 0, unlike the two transparency fields below, which start at 1.
    /// </summary>
    private Single transparency;
    private Single strokingTransparency = 1;
    private Single nonStrokingTransparency = 1;
    private string textFont = "Helvetica";

    private int textRenderingMode = 5;

    private void InitializeDefaults()
    {

        this.strokingColor = new ColorValue(0, 0, 0);
        this.nonStrokingColor = new ColorValue(0, 0, 0);
        this.lineCap = default(LineCapStyle);
        this.lineJoin = default(LineJoinStyle);
    }

    public Single[] GetDashArray()
    {
        return this.dashArray;
    }

    public void SetDashArray(Single[] value)
    {
        this.dashArray = value;
    }

    /// <summary>
    /// Reads dashPhase. The lineWidth field is reached through GetSmoothness and SetSmoothness
    /// instead.
    /// </summary>
    public Single GetLineWidth()
    {
        return this.dashPhase;
    }

    public void SetLineWidth(Single value)
    {
        this.dashPhase = value;
    }

    public ColorValue GetStrokeColor()
    {
        return this.strokingColor;
    }

    public void SetStrokeColor(ColorValue value)
    {
        this.strokingColor = value;
    }

    public LineJoinStyle GetLineJoin()
    {
        return this.lineJoin;
    }

    public void SetLineJoin(LineJoinStyle value)
    {
        this.lineJoin = value;
    }

    public ColorValue GetFillColor()
    {
        return this.nonStrokingColor;
    }

    public void SetFillColor(ColorValue value)
    {
        this.nonStrokingColor = value;
    }

    /// <summary>
    /// Reads and writes the overprint field.
    /// </summary>
    public bool GetIsSmooth()
    {
        return this.overprint;
    }

    public void SetIsSmooth(bool value)
    {
        this.overprint = value;
    }

    /// <summary>
    /// Reads ctmChanged, which starts true.
    /// </summary>
    public bool GetIsEnabled()
    {
        return this.ctmChanged;
    }

    public void SetIsEnabled(bool value)
    {
        this.ctmChanged = value;
    }

    public LineCapStyle GetLineCap()
    {
        return this.lineCap;
    }

    public void SetLineCap(LineCapStyle value)
    {
        this.lineCap = value;
    }

    /// <summary>
    /// Reads and writes textRenderingMode, which starts at 5.
    /// </summary>
    public int GetSteps()
    {
        return this.textRenderingMode;
    }

    public void SetSteps(int value)
    {
        this.textRenderingMode = value;
    }

    public Single GetSmoothness()
    {
        return this.lineWidth;
    }

    public void SetSmoothness(Single value)
    {
        this.lineWidth = value;
    }

    /// <summary>
    /// Reads and writes miterLineLimit, which has no initializer and so starts at 0.
    /// </summary>
    public Single GetSpacing()
    {
        return this.miterLineLimit;
    }

    public void SetSpacing(Single value)
    {
        this.miterLineLimit = value;
    }

    /// <summary>
    /// Reads and writes the plain transparency field, which starts at 0.
    /// </summary>
    public Single GetOffset()
    {
        return this.transparency;
    }

    public void SetOffset(Single value)
    {
        this.transparency = value;
    }

    /// <summary>
    /// Reads and writes strokingTransparency; GetScaleY below does the same for
    /// nonStrokingTransparency. Both start at 1.
    /// </summary>
    public Single GetScaleX()
    {
        return this.strokingTransparency;
    }

    public void SetScaleX(Single value)
    {
        this.strokingTransparency = value;
    }

    public Single GetScaleY()
    {
        return this.nonStrokingTransparency;
    }

    public void SetScaleY(Single value)
    {
        this.nonStrokingTransparency = value;
    }

    /// <summary>
    /// Reads and writes textFont. It can hold null after SetLabel(null), and Equals and Clone both
    /// handle that case.
    /// </summary>
    public String GetLabel()
    {
        return this.textFont;
    }

    public void SetLabel(String value)
    {
        this.textFont = value;
    }

    /// <summary>
    /// Starts from a fresh DrawingState and then overwrites every field, so no constructor default
    /// survives in the copy. The dash array is copied element by element, so later writes into
    /// either array's elements do not reach the other. The colours come from their gtmo calls.
    /// </summary>
    public object Clone()
    {
        DrawingState newState = new DrawingState();
        if (this.dashArray != null)
        {
            newState.dashArray = new Single[this.dashArray.Length];
            Array.Copy(this.dashArray, newState.dashArray, this.dashArray.Length);
        }
        newState.dashPhase = this.dashPhase;
        newState.strokingColor = (ColorValue)this.strokingColor.gtmo();
        newState.nonStrokingColor = (ColorValue)this.nonStrokingColor.gtmo();
        newState.overprint = this.overprint;
        newState.ctmChanged = this.ctmChanged;
        newState.lineCap = this.lineCap;
        newState.lineJoin = this.lineJoin;
        newState.textRenderingMode = this.textRenderingMode;
        newState.lineWidth = this.lineWidth;
        newState.miterLineLimit = this.miterLineLimit;
        newState.transparency = this.transparency;
        newState.strokingTransparency = this.strokingTransparency;
        newState.nonStrokingTransparency = this.nonStrokingTransparency;
        // A font set to null through SetLabel stays null in the copy.
        newState.textFont = this.textFont == null ? null : new string(this.textFont.ToCharArray());
        return newState;
    }

    /// <summary>
    /// Reinterprets the Single's four bytes as an int, so comparisons see the exact bit pattern.
    /// For example, 0f gives 0 while -0f gives int.MinValue, so the two are treated as different.
    /// Two NaNs match only when their bits are identical.
    /// </summary>
    private static int ToBits(Single value)
    {
        return BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
    }

    /// <summary>
    /// Two null arrays are equal, but a null and a non-null array are not. Otherwise the lengths
    /// must match and every pair of elements must have the same bits. For example, {1, 2} matches
    /// {1, 2}, while {0} and {-0} do not match.
    /// </summary>
    private static bool DashArraysEqual(Single[] a, Single[] b)
    {
        if (a == null || b == null)
        {
            return a == b;
        }
        if (a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (ToBits(a[i]) != ToBits(b[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The first check is a reference check, and the runtime types must then be identical. Colours
    /// and font compare with their own Equals, where null matches only null. The dash array and
    /// every Single field compare by bits, and the remaining fields compare by value.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }
        if (obj == null)
        {
            return false;
        }
        if (GetType() != obj.GetType())
        {
            return false;
        }
        DrawingState other = (DrawingState)obj;
        // The null test comes first so that Equals is only ever called on a non-null colour. The
        // other state's colour may still be null when it is passed in.
        if (this.strokingColor == null)
        {
            if (other.strokingColor != null)
            {
                return false;
            }
        }
        else if (!this.strokingColor.Equals(other.strokingColor))
        {
            return false;
        }
        if (!DashArraysEqual(this.dashArray, other.dashArray))
        {
            return false;
        }
        if (this.nonStrokingColor == null)
        {
            if (other.nonStrokingColor != null)
            {
                return false;
            }
        }
        else if (!this.nonStrokingColor.Equals(other.nonStrokingColor))
        {
            return false;
        }
        // Font names compare case-sensitively, so "Helvetica" and "helvetica" count as different.
        if (this.textFont == null)
        {
            if (other.textFont != null)
            {
                return false;
            }
        }
        else if (!this.textFont.Equals(other.textFont))
        {
            return false;
        }
        if (this.overprint != other.overprint)
        {
            return false;
        }
        if (this.ctmChanged != other.ctmChanged)
        {
            return false;
        }
        if (this.lineJoin != other.lineJoin)
        {
            return false;
        }
        if (this.lineCap != other.lineCap)
        {
            return false;
        }
        if (ToBits(this.dashPhase) != ToBits(other.dashPhase))
        {
            return false;
        }
        if (this.textRenderingMode != other.textRenderingMode)
        {
            return false;
        }
        if (ToBits(this.lineWidth) != ToBits(other.lineWidth))
        {
            return false;
        }
        if (ToBits(this.miterLineLimit) != ToBits(other.miterLineLimit))
        {
            return false;
        }
        if (ToBits(this.transparency) != ToBits(other.transparency))
        {
            return false;
        }
        if (ToBits(this.strokingTransparency) != ToBits(other.strokingTransparency))
        {
            return false;
        }
        if (ToBits(this.nonStrokingTransparency) != ToBits(other.nonStrokingTransparency))
        {
            return false;
        }
        return true;
    }
}
